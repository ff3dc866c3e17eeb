/*
 * Camera whose eye moves by a fixed drift vector on each update and whose view matrix is rebuilt
 * on every getViewMatrix call. A yaw/pitch/roll provider may rotate the eye, a position provider
 * may supply the look-at target, and orientationProvider may supply the up vector. Each falls back
 * to the stored value when its provider is null. No constructor here assigns orientationProvider,
 * so the stored up direction is used unless a subclass sets it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Draranor.Interfaces;

namespace Draranor.Cameras
{
    public class DummyCamera : Camera
    {
        // initial position
        protected Vector3 startPosition;

        // current translation
        protected Vector3 drift;

        // Window position, orientation
        // interfaces IPositionProvider IOrientationProvider
        protected IOrientationProvider orientationProvider;

        // interface IPositionProvider
        protected IPositionProvider targetPositionProvider;

        // interface IYawRollPitchProvider
        protected IYawRollPitchProvider yawRollPitchProvider;

        public DummyCamera(GraphicsDevice graphicsDevice, float fieldOfView)
            : this(graphicsDevice, fieldOfView, 10f, 1000000f)
        { }

        /// <summary>
        /// Defaults: start at Vector3.Forward, (0,0,-1), with no drift and no providers, so the
        /// view looks from there at the stored target.
        /// </summary>
        public DummyCamera(GraphicsDevice graphicsDevice,
            float fieldOfView, float nearPlaneDistance, float farPlaneDistance)
            : this(graphicsDevice, fieldOfView, nearPlaneDistance, farPlaneDistance,
            Vector3.Forward, Vector3.Zero, null,
          Vector3.Up, null)
        { }

        /// <summary>
        /// One vessel provider serves as both target and rotation source: the camera looks at the
        /// vessel, and its eye turns with the vessel's attitude.
        /// </summary>
        public DummyCamera(GraphicsDevice graphicsDevice,
            float fieldOfViewInDegrees, float nearPlaneDistance, float farPlaneDistance,
            Vector3 startPosition, Vector3 drift, IVesselDataProvider vesselDataProvider,
            Vector3 upDirection) :
            this(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance,
            startPosition, drift, vesselDataProvider,
            upDirection, vesselDataProvider)
        { }

        /// <summary>
        /// The base target is fixed to Vector3.Backward and is used only when
        /// targetPositionProvider is null.
        /// </summary>
        public DummyCamera(GraphicsDevice graphicsDevice,
            float fieldOfViewInDegrees, float nearPlaneDistance, float farPlaneDistance,
            Vector3 startPosition, Vector3 drift, IPositionProvider targetPositionProvider,
          Vector3 upDirection, IYawRollPitchProvider yawRollPitchProvider) :
            base(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance,
                startPosition, Vector3.Backward, upDirection)
        {
            // startPosition and position 'suppose' to be the same at the start
            // i.e. position initialized in the base class
            this.startPosition = startPosition;
            this.drift = drift;
            this.targetPositionProvider = targetPositionProvider;
            this.yawRollPitchProvider = yawRollPitchProvider;
        }

        public override bool update(GameTime gameTime)
        {
            // Drift is added per call, not scaled by time; drift (0,0,1) over 60 calls moves the
            // eye 60 units.
            position += drift;

            return false;
        }

        public override Matrix getViewMatrix()
        {
            // position
            Vector3 eyePosition;
            if (yawRollPitchProvider != null)
            {
                //  to simulate the shaking of the vessel, or the window
                Matrix lookRotation = Matrix.CreateFromYawPitchRoll(yawRollPitchProvider.getYaw(),
                    yawRollPitchProvider.getPitch(), yawRollPitchProvider.getRoll());
                // Rotates the eye about the world origin, not about the target. For example, eye
                // (0,0,10) with yaw π/2 and no pitch or roll becomes (10,0,0).
                eyePosition = Vector3.Transform(position, lookRotation);
            }
            else
                // use the fixed position
                eyePosition = position;

            // target
            Vector3 lookatTargetPosition;
            if (targetPositionProvider != null)
                lookatTargetPosition = targetPositionProvider.getPosition();
            else
                lookatTargetPosition = targetPosition;

            // up direction
            Vector3 upDirection;
            if (orientationProvider != null)
                upDirection = orientationProvider.getUpDirection();
            else
                upDirection = this.upDirection;

            // The viewMatrix field built by the base constructor is not used here.
            return Matrix.CreateLookAt(eyePosition, lookatTargetPosition, upDirection);
        }
    }
}
