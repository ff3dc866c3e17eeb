/*
 * Renders a content-pipeline Model for an actor. load() fetches the model by name and bakes
 * normalizationRotation into each mesh's parent bone, so load must run before draw. draw() builds
 * a world matrix from the barycenter and position offsets, the per-axis scales and the animator's
 * transformation. It then splits meshes into opaque and transparent by name suffix and draws each
 * group in its own pass. Every pass sets up BasicEffect per mesh from the camera, with an optional
 * directional light.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Animators;
using Draranor.Cameras;
using Draranor.Interfaces;
using Draranor.Tools;
using Draranor.Types;

namespace Draranor.Components.Actors
{
    public class ModeledActor : Actor, IModeledComponent, ILoadable
    {
        protected Model model;
        // used for loading:
        protected string modelName;

        /// <summary>
        /// Post-multiplied into each mesh's parent bone at load, so it acts after the bone's own
        /// transform and before the world matrix.
        /// </summary>
        protected Matrix normalizationRotation;

        // components are: x, y, z
        // x and y allow to change width and height of the actor
        // x and y allow to turn the actor (including left/right decal) if the model is built with a default direction (normalizationRotation)
        // for example a missile has already a turn to be left or right
        protected Vector3 scales;

        /// <summary>
        /// Stays false until the public setLightSource is called. Until then, each draw switches
        /// off light 0 of BasicEffect's default rig, leaving only its other default lights.
        /// </summary>
        private bool lightEnabled;
        private Vector3 direction;
        private Vector3 diffuseColor;
        private Vector3 specularColor;
        /// <summary>
        /// Suffixes, compared with EndsWith, that mark a mesh as transparent.
        /// </summary>
        protected string[] transparentMeshNames = new string[] {};
        protected Vector3 barycenterOffset = Vector3.Zero;
        protected Vector3 modelPositionOffset = Vector3.Zero;

        public ModeledActor(string name, GraphicsDevice graphicsDevice, string modelName, Vector3 scales, VesselAnimator animator)
            : this(name, graphicsDevice, modelName, scales, animator, Matrix.Identity)
        {
        }

        public ModeledActor(string name, GraphicsDevice graphicsDevice, string modelName, Vector3 scales, VesselAnimator animator, Matrix normalizationRotation)
            : this(name, graphicsDevice, modelName, scales, new string[] { }, animator, normalizationRotation)
        {
            
        }

        public ModeledActor(string name, GraphicsDevice graphicsDevice, string modelName, Vector3 scales,
            string[] transparentMeshNames, VesselAnimator animator)
            : this(name, graphicsDevice, modelName, scales, transparentMeshNames, animator, Matrix.Identity)
        {
        }

        public ModeledActor(string name, GraphicsDevice graphicsDevice, string modelName, Vector3 scales,
            string[] transparentMeshNames, VesselAnimator animator, Matrix normalizationRotation)
            : base(name, graphicsDevice, animator)
        {
            this.normalizationRotation = normalizationRotation;
            this.modelName = modelName;
            this.scales = scales;
            this.transparentMeshNames = transparentMeshNames;
        }

        private void setLightSource(BasicEffect effect)
        {
            effect.DirectionalLight0.Enabled = lightEnabled;
            effect.DirectionalLight0.DiffuseColor = diffuseColor;
            effect.DirectionalLight0.Direction = direction;
            effect.DirectionalLight0.SpecularColor = specularColor;
        }

        public Vector3 getBarycenterOffset()
        {
            return barycenterOffset;
        }

        public void setBarycenterOffset(Vector3 barycenterOffset)
        {
            this.barycenterOffset = barycenterOffset;
        }

        public void setLightSource(Vector3 direction, Vector3 diffuseColor, Vector3 specularColor)
        {
            lightEnabled = true;
            this.direction = direction;
            this.diffuseColor = diffuseColor;
            this.specularColor = specularColor;
        }

        public Model getModel()
        {
            return model;
        }

        public string getModelName()
        {
            return modelName;
        }

        public Vector3 getModelPositionOffset()
        {
            return modelPositionOffset;
        }

        public void setModelPositionOffset(Vector3 offset)
        {
            modelPositionOffset = offset;
        }

        public Vector3 getScales()
        {
            return scales;
        }

        /// <summary>
        /// Sets all three axes to the same factor.
        /// </summary>
        public void setScale(float scale)
        {
            scales = new Vector3(scale);
        }

        public void setScales(float scaleX, float scaleY, float scaleZ)
        {
            scales = new Vector3(scaleX, scaleY, scaleZ);
        }

        public void setScales(Vector3 scales)
        {
            this.scales = scales;
        }

        public override void draw(Camera camera, Effect effects, TTransparencyHandling.TransparencyHandling handling)
        {
            if (!getVisible())
            {
                return;
            }
            // The offsets are applied before the scale, so they get scaled too. Barycenter
            // (0,0,1), model offset (0,0,1) and scales (2,2,2) move the model origin to (0,0,4)
            // before the animator transform.
            Matrix worldMatrix = Matrix.CreateTranslation(barycenterOffset + modelPositionOffset)*
                Matrix.CreateScale(scales)*animator.getTransformation();
            bool alphaBlending;
            // Absolute bone transforms are copied fresh on every visible draw.
            Matrix[] boneTransforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(boneTransforms);
            // The device is switched to additive One/One blending before any early return. This
            // only matters once drawMeshes turns AlphaBlendEnable on.
            RenderState renderState = graphicsDevice.RenderState;
            renderState.SourceBlend = Blend.One;
            renderState.DestinationBlend = Blend.One;
            renderState.BlendFunction = BlendFunction.Add;
            // A transparent-only pass with no transparent names has nothing to draw.
            if (handling == TTransparencyHandling.TransparencyHandling.DrawTransparent && transparentMeshNames.Length == 0)
            {
                return;
            }
            // DrawAll draws the opaque meshes and then takes the blended path for the transparent
            // ones. DrawNone and DrawOpaque draw only the opaque ones.
            if (handling == TTransparencyHandling.TransparencyHandling.DrawAll)
                drawMeshes(model, camera, worldMatrix, boneTransforms, renderState, false, transparentMeshNames);
            // DrawTransparent gives a single blended pass. DrawAll's second call here is its
            // blended pass, after the opaque one above.
            alphaBlending = handling == TTransparencyHandling.TransparencyHandling.DrawAll || handling == TTransparencyHandling.TransparencyHandling.DrawTransparent;
            drawMeshes(model, camera, worldMatrix, boneTransforms, renderState, alphaBlending, transparentMeshNames);
        }

        private void drawMeshes(Model model, Camera camera, Matrix worldMatrix, Matrix[] boneTransforms,
            RenderState renderState, bool alphaBlending, string[] ignoredMeshNames)
        {
            // AlphaBlendEnable keeps this value on the device after the method returns.
            renderState.AlphaBlendEnable = alphaBlending;
            foreach (ModelMesh modelMesh in model.Meshes)
            {
                if (skipMesh(modelMesh.Name, alphaBlending, ignoredMeshNames))
                {
                    continue;
                }
                foreach (Effect currentEffect in modelMesh.Effects)
                {
                    // The cast requires every effect on the model to be a BasicEffect; any other
                    // type throws InvalidCastException.
                    BasicEffect effect = (BasicEffect)currentEffect;
                    effect.World = boneTransforms[modelMesh.ParentBone.Index]*worldMatrix;
                    effect.View = camera.getViewMatrix();
                    effect.Projection = camera.getProjectionMatrix();
                    // EnableDefaultLighting comes first, because setLightSource must overwrite
                    // light 0 afterwards.
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    setLightSource(effect);
                    effect.FogEnabled = false;
                }
                modelMesh.Draw();
            }
        }

        /// <summary>
        /// Acts as an exclusive-or. The opaque pass skips meshes that match a suffix, and the
        /// blended pass skips those that do not. With suffix "glass", "hull" is drawn opaque and
        /// "canopy_glass" blended. With no suffixes, the opaque pass draws every mesh and the
        /// blended pass draws none.
        /// </summary>
        private bool skipMesh(string name, bool alphaBlend, string[] ignoredMeshNames)
        {
            bool match = false;
            foreach (string currentName in ignoredMeshNames)
            {
                if (name.EndsWith(currentName))
                {
                    match = true;
                    break;
                }
            }
            return (!alphaBlend && match) || (alphaBlend && !match);
        }

        public void load(ContentManager contentManager)
        {
            loadModel(contentManager);
        }

        private void loadModel(ContentManager contentManager)
        {
            model = contentManager.Load<Model>(modelName);
            foreach (ModelMesh modelMesh in model.Meshes)
            {
                // Edits the bone transforms of the loaded Model in place; *= post-multiplies the
                // rotation.
                modelMesh.ParentBone.Transform *= normalizationRotation;
            }
        }
    }
}
