/*
 * Draws a textured square in 3D as a backdrop. The constructor builds a fixed quad of two
 * triangles spanning -10..10 in X and Y at Z=0. load() fetches the texture by name. draw() feeds a
 * custom effect's "Textured" technique and issues the triangles in each pass, so load must come
 * before draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Cameras;
using Draranor.Interfaces;
using Draranor.Types;

namespace Draranor.Components.Requisites
{
    class BackgroundImage : Requisite, ILoadable
    {
        private Texture2D texture;
        // used for loading the texture:
        private string textureName;

        // The position of the sprite in 3D space.
        private Vector3 position;

        // api for vertex & index buffer
        private VertexDeclaration vertexDeclaration;

        // api for vertex & index buffer
        private VertexPositionTexture[] vertices;

        // The value to scale the sprite.
        private float scale;

        // A matrix to orient the 2D sprite in 3D space.
        private Matrix rotation;

        public BackgroundImage(string name, GraphicsDevice graphicsDevice, string textureName, Vector3 position , float scale, Matrix rotation) : base(name, graphicsDevice)
        {
            this.textureName = textureName;
            this.position = position;
            this.scale = scale;
            this.rotation = rotation;

            // api for vertex & index buffer
            vertexDeclaration = new VertexDeclaration(this.graphicsDevice, VertexPositionTexture.VertexElements);
            // The quad is built once and never changed; scale, position and rotation act only
            // through the world matrix.
            vertices = createVertices();
        }

        private VertexPositionTexture[] createVertices()
        {
            // Triangles (0,1,2) and (3,4,5) share the diagonal from top-left to bottom-right.
            // Texture (0,0) sits at the +Y corner, so the image's top row is at the top. Before
            // scaling, each side is 20 units.
            VertexPositionTexture[] vertices = new VertexPositionTexture[6];

            vertices[0].Position = new Vector3(-10, 10, 0);
            vertices[0].TextureCoordinate.X = 0;
            vertices[0].TextureCoordinate.Y = 0;

            vertices[1].Position = new Vector3(10, -10, 0);
            vertices[1].TextureCoordinate.X = 1;
            vertices[1].TextureCoordinate.Y = 1;

            vertices[2].Position = new Vector3(-10, -10, 0);
            vertices[2].TextureCoordinate.X = 0;
            vertices[2].TextureCoordinate.Y = 1;


            vertices[3].Position = new Vector3(10, -10, 0);
            vertices[3].TextureCoordinate.X = 1;
            vertices[3].TextureCoordinate.Y = 1;

            vertices[4].Position = new Vector3(-10, 10, 0);
            vertices[4].TextureCoordinate.X = 0;
            vertices[4].TextureCoordinate.Y = 0;

            vertices[5].Position = new Vector3(10, 10, 0);
            vertices[5].TextureCoordinate.X = 1;
            vertices[5].TextureCoordinate.Y = 0;
            return vertices;
        }

        public override void draw(Camera camera, Effect effects, TTransparencyHandling.TransparencyHandling handling)
        {
            // The effect must define the "Textured" technique and the xWorld, xView, xProjection
            // and xTexture parameters.
            effects.CurrentTechnique = effects.Techniques["Textured"];
            // Rotation is applied after the translation, so position itself is turned about the
            // world origin. With scale 5 and position (0,0,-100), the quad is 100 units wide,
            // centred at (0,0,-100), and then rotated around the origin.
            effects.Parameters["xWorld"].SetValue( Matrix.CreateScale(scale) * Matrix.CreateTranslation(position) * rotation);
            effects.Parameters["xView"].SetValue(camera.getViewMatrix());
            effects.Parameters["xProjection"].SetValue(camera.getProjectionMatrix());
            effects.Parameters["xTexture"].SetValue(texture);
            effects.Begin();
            foreach (EffectPass pass in effects.CurrentTechnique.Passes)
            {
                pass.Begin();
                graphicsDevice.VertexDeclaration = vertexDeclaration;
                // Six vertices divided by three gives two triangles.
                graphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, vertices, 0, vertices.Length / 3);
                pass.End();
            }
            effects.End();
        }

        public void load(ContentManager contentManager)
        {
            this.texture = contentManager.Load<Texture2D>(textureName);
        }
    }
}
