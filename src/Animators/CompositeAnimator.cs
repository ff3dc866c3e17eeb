/*
 * Holds the pose of an object built from several models: parallel arrays of models and part
 * offsets, plus one shared scale, position, yaw/pitch/roll and speed. getTransformation(i) turns
 * that pose into a world matrix for part i. update() moves the position one step along the current
 * heading, scaled by speed, and the setters change the angles or speed between steps. All parts
 * share the same rotation, so they turn together around the object's position.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Interfaces;

namespace Draranor.Animators
{
    class CompositeAnimator : IPositionProvider, IYawRollPitchProvider
    {
        protected const short Inactive = -1;
        protected const short ProfileStarted = 0;

        /// <summary>
        /// Animation only stores the name given to its constructor.
        /// </summary>
        public class Animation
        {
            private string name;

            public Animation(string name)
            {
                this.name = name;
            }
        }

        // same length array of models with corresponding offsets from a vehicle center.
        protected Model[] model;
        /// <summary>
        /// offset[i] belongs to model[i]; getTransformation(i) indexes offset directly, so i must
        /// be below offset.Length.
        /// </summary>
        protected Vector3[] offset;

        protected float scale;
        protected Vector3 position;
        protected float pitchAngle;
        protected float rollAngle;
        protected float yawAngle;
        protected float speed;

        /// <summary>
        /// Defaults to scale 1, the origin as position, and zero angles and speed.
        /// </summary>
        public CompositeAnimator(Model[] model, Vector3[] offset) : this(model, offset, 1, Vector3.Zero)
        {
        }

        public CompositeAnimator(Model[] model, Vector3[] offset, float scale, Vector3 position) : this(model, offset,
            scale, position, 0, 0, 0, 0)
        {
        }

        public CompositeAnimator(Model[] model, Vector3[] offset, float scale, Vector3 position, float yawAngle,
            float pitchAngle, float rollAngle, float speed)
        {
            this.model = model;
            this.offset = offset;
            this.scale = scale;
            this.position = position;
            this.yawAngle = yawAngle;
            this.pitchAngle = pitchAngle;
            this.rollAngle = rollAngle;
            this.speed = speed;
        }

        public Model[] getModels()
        {
            return model;
        }

        public Vector3[] getOffsets()
        {
            return offset;
        }

        public float getScale()
        {
            return scale;
        }

        public Vector3 getPosition()
        {
            return position;
        }

        public float getYaw()
        {
            return yawAngle;
        }

        public float getPitch()
        {
            return pitchAngle;
        }

        public float getRoll()
        {
            return rollAngle;
        }

        public float getSpeed()
        {
            return speed;
        }

        public Vector3 getDirection()
        {
            return Vector3.Transform(Vector3.Forward, Matrix.CreateFromYawPitchRoll(yawAngle, pitchAngle, rollAngle));
        }

        /// <summary>
        /// Matrices apply left to right, so the part is shifted by its offset, then rotated, then
        /// scaled (the offset scales too), then moved to position. For example, offset (0,0,2),
        /// zero angles, scale 2 and position (10,0,0) put the part's origin at (10,0,4).
        /// </summary>
        public virtual Matrix getTransformation(int i)
        {
            return Matrix.CreateTranslation(offset[i]) *
                Matrix.CreateFromYawPitchRoll(yawAngle, pitchAngle, rollAngle) *
                Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);
        }

        /// <summary>
        /// Packs X=yaw, Y=pitch, Z=roll, the same layout setYawPitchRoll reads.
        /// </summary>
        public Vector3 getYawPitchRoll()
        {
            return new Vector3(getYaw(), getPitch(), getRoll());
        }

        public void setPitch(float pitchAngle)
        {
            this.pitchAngle = pitchAngle;
        }

        public void setRoll(float rollAngle)
        {
            this.rollAngle = rollAngle;
        }

        public void setYaw(float yawAngle)
        {
            this.yawAngle = yawAngle;
        }

        public void setYawPitchRoll(Vector3 yawPitchRoll)
        {
            yawAngle = yawPitchRoll.X;
            pitchAngle = yawPitchRoll.Y;
            rollAngle = yawPitchRoll.Z;
        }

        public void setSpeed(float speed)
        {
            this.speed = speed;
        }

        /// <summary>
        /// Each call adds speed times the rotated forward vector, the same vector getDirection
        /// returns, and does not use elapsed time. With zero angles and speed 0.5, every call moves
        /// position by (0,0,-0.5).
        /// </summary>
        public virtual void update()
        {
            position += speed * Vector3.Transform(Vector3.Forward,
                             Matrix.CreateFromYawPitchRoll(yawAngle, pitchAngle, rollAngle));
        }
    }
}
