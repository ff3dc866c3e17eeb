/*
 * Holds a position, three rotation angles and a speed, and moves the position along the rotated
 * forward vector each time update is called. rotationY is passed as yaw, rotationX as pitch and
 * rotationZ as roll to CreateFromYawPitchRoll throughout. That keeps getDirection,
 * getTransformation and update in agreement on one orientation. AnimationCompletedEventArgs and
 * CompletedEventHandler let subclasses report a finished animation together with the frame time in
 * which it ended.
 */
using System;
using Microsoft.Xna.Framework;
using Draranor.Interfaces;

namespace Draranor.Animators
{
    /// <summary>
    /// Carries which animation finished and the GameTime of the update in which it finished.
    /// </summary>
    public class AnimationCompletedEventArgs : EventArgs
    {
        public Animator.Animation animation;

        public GameTime gameTime;

        public AnimationCompletedEventArgs(Animator.Animation animation, GameTime gameTime)
        {
            this.animation = animation;
            this.gameTime = gameTime;
        }
    }

    /// <summary>
    /// Signature for animation completion events.
    /// </summary>
    public delegate void CompletedEventHandler(object source, AnimationCompletedEventArgs eventArgs);

    public class Animator : IPositionProvider
    {
        protected const short Inactive = -1;

        protected const short ProfileStarted = 0;

        protected float rotationX;

        protected float rotationY;

        protected float rotationZ;

        protected Vector3 position;

        protected float speed;

        /// <summary>
        /// Identifies an animation only by object identity; the name is stored but has no getter.
        /// </summary>
        public class Animation
        {
            private String name;

            public Animation(String name)
            {
                this.name = name;
            }
        }

        public Animator() :
            this(Vector3.Zero)
        { }

        public Animator(Vector3 position) :
            this(position, 0f, 0f, 0f, 0f)
        { }

        public Animator(Vector3 position, float rotationX,
            float rotationY, float rotationZ, float speed)
        {
            this.position = position;
            this.rotationX = rotationX;
            this.rotationY = rotationY;
            this.rotationZ = rotationZ;
            this.speed = speed;
        }

        public Vector3 getPosition()
        {
            return position;
        }

        public float getRotationX()
        {
            return rotationX;
        }

        public float getRotationY()
        {
            return rotationY;
        }

        public float getRotationZ()
        {
            return rotationZ;
        }

        public float getSpeed()
        {
            return speed;
        }

        /// <summary>
        /// Rotates Vector3.Forward, which is (0,0,-1), so with all angles zero the result is
        /// (0,0,-1).
        /// </summary>
        public Vector3 getDirection()
        {
            return Vector3.Transform(
                Vector3.Forward, Matrix.CreateFromYawPitchRoll(rotationY, rotationX, rotationZ));
        }

        /// <summary>
        /// Rotation comes first, then translation, so the model turns about its own origin before
        /// being placed at position.
        /// </summary>
        public virtual Matrix getTransformation()
        {
            return
                Matrix.CreateFromYawPitchRoll(rotationY, rotationX, rotationZ) *
                Matrix.CreateTranslation(position);
        }

        public void setPosition(Vector3 position)
        {
            this.position = position;
        }

        public void setRotationX(float rotationX)
        {
            this.rotationX = rotationX;
        }

        public void setRotationY(float rotationY)
        {
            this.rotationY = rotationY;
        }

        public void setRotationZ(float rotationZ)
        {
            this.rotationZ = rotationZ;
        }

        public void setSpeed(float speed)
        {
            this.speed = speed;
        }

        /// <summary>
        /// The step length is speed per call, not per second, since gameTime is not read; speed 2
        /// with all angles zero moves position by (0,0,-2) on each call.
        /// </summary>
        public virtual void update(GameTime gameTime)
        {
            position +=
                speed * Vector3.Transform(
                Vector3.Forward, Matrix.CreateFromYawPitchRoll(rotationY, rotationX, rotationZ));
        }
    }
}
