/*
 * Renders a starfield as point sprites. The constructor builds a vertex declaration from the
 * attributes on VertexPositionColorSize and fills an array of count stars with random unit-length
 * positions, colors and sizes. That array is made once and reused. draw selects the effect's Point
 * technique and sets view and projection from the camera. It also sets a world matrix that scales
 * the unit positions out to distance, then draws the array in each pass.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Cameras;
using static Draranor.Types.TTransparencyHandling;

namespace Draranor.Components.Requisites
{
    public class Stars : Requisite
    {
        /// <summary>
        /// Sequential layout keeps the fields in declaration order, matching the vertex declaration
        /// built from their attributes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct VertexPositionColorSize
        {
            [WindowsUtilities.VertexElementAttribute(VertexElementUsage.Position)]
            public Vector3 position;

            [WindowsUtilities.VertexElementAttribute(VertexElementUsage.Color)]
            public Color color;

            [WindowsUtilities.VertexElementAttribute(VertexElementUsage.PointSize)]
            public float pointSize;

            public VertexPositionColorSize(Vector3 position, Color color, float pointSize)
            {
                this.position = position;
                this.color = color;
                this.pointSize = pointSize;
            }
        }

        private int count;

        private float distance;

        private VertexPositionColorSize[] stars;

        private VertexDeclaration vertexDeclaration;

        public Stars(String name, GraphicsDevice graphicsDevice,
            float distance, int count) :
            this(name, graphicsDevice, distance, count, true)
        { }

        public Stars(String name, GraphicsDevice graphicsDevice,
            float distance, int count, bool registered) :
            base(name, graphicsDevice, registered)
        {
            this.distance = distance;
            // count sets both the array size and the number of points drawn, so it must stay equal
            // to the array length.
            this.count = count;
            this.vertexDeclaration = WindowsUtilities.AttributeSystem.CreateVertexDeclaration(graphicsDevice, typeof(VertexPositionColorSize));
            stars = createStars(count);
        }

        /// <summary>
        /// Brightness lies between 0.5 and 1. randomColor picks the tint: below 0.5 white, up to
        /// 0.7 bluish, up to 0.85 reddish, and the rest yellowish, so 50, 20, 15 and 15 percent.
        /// For example, randomColor 0.6 gives (0.7, 0.8, 1), and with brightness 0.8 that becomes
        /// (0.56, 0.64, 0.8).
        /// </summary>
        private Color createColor(Random random)
        {
            // random brightness for star
            float brightness = (float)(random.NextDouble() * .5 + .5);

            // while most of stars are white, 
            // there are some colored stars, whose chance is 50 percent
            float randomColor = (float)random.NextDouble();
            float red, green, blue;

            if (randomColor < 0.5)
            {
                // white stars
                red = 1;
                green = 1;
                blue = 1;
            }
            else if (randomColor < 0.7)
            {
                // bluish stars
                red = 0.4f + 0.5f * randomColor;
                green = 0.5f + 0.5f * randomColor;
                blue = 1;
            }
            else if (randomColor < 0.85)
            {
                // reddish stars
                red = 1;
                green = 0.4f + 0.5f * randomColor;
                blue = 0.4f + 0.5f * randomColor;
            }
            else
            {
                // yellowish stars
                red = 1;
                green = 1;
                blue = 0.5f + 0.3f * randomColor;
            }
            return new Color(red * brightness, green * brightness, blue * brightness);
        }

        /// <summary>
        /// Rotating the unit Z vector keeps length 1, so every star lies on the unit sphere until
        /// the world matrix scales it by distance.
        /// </summary>
        private Vector3 createPosition(Random random)
        {
            // random rotation angle for x, y and z
            float randomAngleX = (float)(random.NextDouble() * Math.PI * 2);
            float randomAngleY = (float)(random.NextDouble() * Math.PI * 2);
            float randomAngleZ = (float)(random.NextDouble() * Math.PI * 2);

            // position stars on the sphere
            return Vector3.Transform(Vector3.UnitZ,
                Matrix.CreateRotationX(randomAngleX) *
                Matrix.CreateRotationY(randomAngleY) *
                Matrix.CreateRotationZ(randomAngleZ));
        }

        private VertexPositionColorSize[] createStars(int count)
        {
            // create random number generator
            Random random = new Random();

            // create stars
            VertexPositionColorSize[] stars = new VertexPositionColorSize[count];
            for (int i = 0; i < count; i++)
            {
                // The point size is random, from 0 up to 2.1.
                stars[i] = new VertexPositionColorSize(
                    createPosition(random),
                    createColor(random),
                    (float)random.NextDouble() * 2.1f);
            }
            return stars;
        }

        public override void draw(Camera camera, Effect effects, TransparencyHandling handling)
        {
            // use our point technique
            effects.CurrentTechnique = effects.Techniques["Point"];

            // ready to unleash the power of PointSprites!
            graphicsDevice.RenderState.PointSpriteEnable = true;

            // set the world, view, and projection to appropriate position
            // based on our camera object
            effects.Parameters["xView"].SetValue(camera.getViewMatrix());
            effects.Parameters["xProjection"].SetValue(camera.getProjectionMatrix());
            // Scaling by distance places the unit-sphere stars at that radius around the world
            // origin.
            effects.Parameters["xWorld"].SetValue(Matrix.CreateScale(distance));

            effects.Begin();
            foreach (EffectPass pass in effects.CurrentTechnique.Passes)
            {
                pass.Begin();

                // now we can draw the array using the vertex declaration we seeded 
                // before with the PointSprites effect parameters
                graphicsDevice.VertexDeclaration = vertexDeclaration;
                // In a PointList each primitive is one vertex, so count draws the whole array.
                graphicsDevice.DrawUserPrimitives(PrimitiveType.PointList,
                    stars, 0, count);

                pass.End();
            }
            effects.End();
        }
    }
}
