/*
 * A ModeledActor built with a VesselAnimator. The shorter constructors fill in an empty
 * transparent-mesh list and an identity normalization rotation, then chain to the full one, and
 * getAnimator returns the inherited animator as a VesselAnimator.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Draranor.Animators;



namespace Draranor.Components.Actors
{
    public class VesselActor : ModeledActor
    {
		public VesselActor(String name, GraphicsDevice graphicsDevice, String modelName, Vector3 scales, VesselAnimator animator)
            : this(name, graphicsDevice, modelName, scales, animator, Matrix.Identity)
        {
        }



		public VesselActor(String name, GraphicsDevice graphicsDevice, String modelName, Vector3 scales, VesselAnimator animator, Matrix normalizationRotation)
			: this(name, graphicsDevice, modelName, scales, new String[0], animator, normalizationRotation)
		{
		}



		public VesselActor(String name, GraphicsDevice graphicsDevice, String modelName, Vector3 scales, String[] transparentMeshNames, VesselAnimator animator)
			: this(name, graphicsDevice, modelName, scales, transparentMeshNames, animator, Matrix.Identity)
		{
		}



		public VesselActor(String name, GraphicsDevice graphicsDevice, String modelName, Vector3 scales, String[] transparentMeshNames, VesselAnimator animator, Matrix normalizationRotation)
			: base (name, graphicsDevice, modelName, scales, transparentMeshNames, animator, normalizationRotation)
		{
		}



		public VesselAnimator getAnimator()
		{
			// Every constructor hands the base a VesselAnimator, so this cast succeeds while the
			// inherited field keeps that object.
			return ((VesselAnimator)animator);
		}
	}
}
