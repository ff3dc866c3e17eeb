/*
 * Builds a perspective projection and a look-at view once, in the constructor. The inputs are a
 * field of view given in degrees, the viewport's aspect ratio, the clip planes, and the eye,
 * target and up vectors. No setters exist, so both matrices stay as built. Subclasses change the
 * view by overriding getViewMatrix and update; here update does nothing and returns false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Draranor.Interfaces;

namespace Draranor.Cameras
{
    public class Camera : IPositionProvider
    {
        protected float aspectRatio;

        protected float fieldOfView;

        /// <summary>
        /// Kept alongside fieldOfView, the radian value, which is the one the projection and
        /// getFieldOfView use.
        /// </summary>
        protected float fieldOfViewInDegrees;

        protected float nearPlaneDistance;

        protected float farPlaneDistance;

        protected Vector3 position;

        protected Vector3 targetPosition;

        protected Vector3 upDirection;

        protected Matrix projectionMatrix;

        protected Matrix viewMatrix;

        /// <summary>
        /// Defaults are near plane 10, far plane 1,000,000, and the eye at the origin looking
        /// toward Vector3.Backward, (0,0,1), with Vector3.Up as up.
        /// </summary>
        public Camera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees) :
            this(graphicsDevice, fieldOfViewInDegrees, 10f, 1000000f,
            Vector3.Zero, Vector3.Backward, Vector3.Up)
        { }

        public Camera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees,
            float nearPlaneDistance, float farPlaneDistance) :
            this(graphicsDevice, fieldOfViewInDegrees, nearPlaneDistance, farPlaneDistance,
            Vector3.Zero, Vector3.Backward, Vector3.Up)
        { }

        public Camera(GraphicsDevice graphicsDevice, float fieldOfViewInDegrees,
            float nearPlaneDistance, float farPlaneDistance, Vector3 position,
            Vector3 targetPosition, Vector3 upDirection)
        {
            this.fieldOfViewInDegrees = fieldOfViewInDegrees;
            // CreatePerspectiveFieldOfView takes radians, so 45 degrees becomes about 0.785.
            this.fieldOfView = MathHelper.ToRadians(fieldOfViewInDegrees);
            this.nearPlaneDistance = nearPlaneDistance;
            this.farPlaneDistance = farPlaneDistance;

            this.position = position;
            this.targetPosition = targetPosition;
            this.upDirection = upDirection;

            Viewport viewport = graphicsDevice.Viewport;
            // Read once from the device's current viewport; an 800 by 600 viewport gives 1.333.
            // Later viewport changes do not update it.
            this.aspectRatio = (float)viewport.Width / (float)viewport.Height;

            this.projectionMatrix = Matrix.CreatePerspectiveFieldOfView(fieldOfView,
                this.aspectRatio, nearPlaneDistance, farPlaneDistance);

            this.viewMatrix = Matrix.CreateLookAt(position,
                targetPosition, upDirection);
        }

        public virtual bool update(GameTime gameTime)
        {
            return false;
        }

        public float getAspectRatio()
        {
            return aspectRatio;
        }

        public float getFieldOfView()
        {
            return fieldOfView;
        }

        public float getNearPlaneDistance()
        {
            return nearPlaneDistance;
        }

        public float getFarPlaneDistance()
        {
            return farPlaneDistance;
        }

        public Vector3 getPosition()
        {
            return position;
        }

        public Vector3 getTarget()
        {
            return targetPosition;
        }

        public Vector3 getUpDirection()
        {
            return upDirection;
        }

        /// <summary>
        /// Virtual so subclasses can compute the matrices per call instead of returning the stored
        /// ones.
        /// </summary>
        public virtual Matrix getProjectionMatrix()
        {
            return projectionMatrix;
        }

        public virtual Matrix getViewMatrix()
        {
            return viewMatrix;
        }
    }
}
