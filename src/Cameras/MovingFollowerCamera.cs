/*
 * Camera that slides its position by a fixed drift on every update and builds its view matrix
 * looking at a target. The target comes from an IPositionProvider when one is given, otherwise
 * from the inherited targetPosition. The shorter constructors chain down to the full one and fill
 * in defaults.
 */
using Microsoft.Xna.Framework;
using Draranor.Interfaces;
using Microsoft.Xna.Framework.Graphics;

namespace Draranor.Cameras {
    public class MovingFollowerCamera : Camera {
        protected Vector3 startPosition;
        protected Vector3 drift;
        protected IPositionProvider targetPositionProvider;
        protected IYawRollPitchProvider yawRollPitchProvider;

        /// <summary>
        /// Uses a near plane of 10 and a far plane of 1000000.
        /// </summary>
        public MovingFollowerCamera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees) : this(graphicsDevice, fieldOfViewInDegrees, 10, 1000000) {
        }

        /// <summary>
        /// Starts at Vector3.Forward with zero drift and no providers, so the camera never moves
        /// and looks at the inherited target.
        /// </summary>
        public MovingFollowerCamera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees, float nearPlaneDistance, float farPlaneDistance) : this(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance, Vector3.Forward, Vector3.Zero, null, Vector3.Up, null) {
        }

        /// <summary>
        /// Passes the vessel as both the target provider and the orientation provider, so the
        /// camera follows that vessel.
        /// </summary>
        public MovingFollowerCamera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees, float nearPlaneDistance, float farPlaneDistance, Vector3 startPosition, Vector3 drift, IVesselDataProvider vesselDataProvider, Vector3 upDirection) : this(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance, startPosition, drift, vesselDataProvider, upDirection, vesselDataProvider) {
        }

        public MovingFollowerCamera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees, float nearPlaneDistance, float farPlaneDistance, Vector3 startPosition, Vector3 drift, IPositionProvider targetPositionProvider, Vector3 upDirection, IYawRollPitchProvider yawRollPitchProvider) : base(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance, startPosition, Vector3.Backward, upDirection) {
            this.startPosition = startPosition;
            this.drift = drift;
            this.targetPositionProvider = targetPositionProvider;
            this.yawRollPitchProvider = yawRollPitchProvider;
        }

        /// <summary>
        /// Drift is added once per call and not scaled by gameTime, so speed depends on the update
        /// rate. For example, drift (0,0,-2) at 60 updates per second moves 120 units per second.
        /// </summary>
        public override bool update(GameTime gameTime) {
            position += drift;

            return false;
        }

        public override Matrix getViewMatrix() {
            Vector3 cameraPosition;
            // With no orientation provider, the drifting position is used as is.
            if(yawRollPitchProvider == null) {
                cameraPosition = position;
            } else {
                cameraPosition = Vector3.Transform(position, Matrix.CreateFromYawPitchRoll(yawRollPitchProvider.getYaw(), yawRollPitchProvider.getPitch(), yawRollPitchProvider.getRoll()));
                cameraPosition = position;
            }
            Vector3 cameraTarget;
            // A provider takes precedence over the inherited targetPosition, so the view tracks a
            // moving target on every call.
            if(targetPositionProvider == null) {
                cameraTarget = targetPosition;
            } else {
                cameraTarget = targetPositionProvider.getPosition();
            }

            return Matrix.CreateLookAt(cameraPosition, cameraTarget, upDirection);
        }
    }
}
