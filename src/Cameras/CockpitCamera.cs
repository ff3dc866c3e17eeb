/*
 * A camera tied to a vessel. update() copies the vessel's position. getViewMatrix() rotates the
 * eye offset, the look-at target and the up vector by the vessel's yaw, pitch and roll, then adds
 * them to that position, so the view turns with the vessel. A drift vector pushes the eye further
 * on each getViewMatrix call. update always returns false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Interfaces;

namespace Draranor.Cameras
{
    public class CockpitCamera : Camera
    {
        protected Vector3 drift;
        protected Vector3 offset;
        protected IVesselDataProvider vesselDataProvider;
        /// <summary>
        /// Counts getViewMatrix calls, not update calls; it grows in getViewMatrix.
        /// </summary>
        protected int updateCount;
        protected Vector3 currentPosition;

        public CockpitCamera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees)
            : this(graphicsDevice, fieldOfViewInDegrees, 10, 1000000)
        {
        }

        /// <summary>
        /// This chain passes a null provider: the camera then stays at the origin, unturned.
        /// </summary>
        public CockpitCamera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees, float nearPlaneDistance, float farPlaneDistance)
            : this(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance, Vector3.Forward, Vector3.Backward, Vector3.Zero, null, Vector3.Up)
        {
        }

        /// <summary>
        /// offset and targetPosition are given in vessel space and rotated on each view
        /// computation. The starting position is the vessel's, or the origin when there is no
        /// provider.
        /// </summary>
        public CockpitCamera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees, float nearPlaneDistance, float farPlaneDistance, Vector3 offset, Vector3 targetPosition, Vector3 drift, IVesselDataProvider vesselDataProvider, Vector3 upDirection)
            : base(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance, vesselDataProvider == null ? Vector3.Zero : vesselDataProvider.getPosition(), targetPosition, upDirection)
        {
            this.drift = drift;
            this.offset = offset;
            this.vesselDataProvider = vesselDataProvider;
            updateCount = 0;
        }

        public override bool update(GameTime gameTime)
        {
            if (vesselDataProvider != null)
                position = vesselDataProvider.getPosition();
            return false;
        }

        public override Matrix getViewMatrix()
        {
            Matrix rotation = vesselDataProvider == null ? Matrix.Identity : Matrix.CreateFromYawPitchRoll(vesselDataProvider.getYaw(), vesselDataProvider.getPitch(), vesselDataProvider.getRoll());
            // The eye is position plus the rotated (offset + drift/1000 × count). Because of the
            // post-increment, the first call uses count 0. Offset (0,1,0), drift (0,0,1) and count
            // 500 give (0,1,0.5) before rotation.
            Vector3 position = this.position + Vector3.Transform(offset + ((drift / 1000) * updateCount++), rotation);
            Vector3 lookAtPosition = this.position + Vector3.Transform(targetPosition, rotation);
            // The up vector is rotated as well, so a vessel roll tilts the horizon.
            return Matrix.CreateLookAt(position, lookAtPosition, Vector3.Transform(upDirection, rotation));
        }
    }
}
