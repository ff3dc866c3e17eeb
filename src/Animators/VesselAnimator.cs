/*
 * Adds timed maneuvers to Animator: forward, climb (pitch), roll and turn (yaw), each run by its
 * own Sequencer, plus an automatic bank while turning. A caller starts a maneuver with forward,
 * climb, roll or turn, then calls update every frame. Update copies each active sequencer's value
 * into the matching angle and raises completed when a sequencer has just stopped. It then computes
 * the bank and lastly lets the base class advance position. The bank has its own sequencer: turn
 * starts it toward its maximum, and stateChanged sends it back when the turn sequencer reports
 * SlowDown or Inactive.
 */
using System;
using Microsoft.Xna.Framework;
using Draranor.Interfaces;

namespace Draranor.Animators
{
    public class VesselAnimator : Animator, IVesselDataProvider
    {
        /// <summary>
        /// The static instances name the four maneuvers reported through completed, so subscribers
        /// can compare the event's animation against them.
        /// </summary>
        public class Animation : Animator.Animation
        {
            public Animation(String name)
                : base(name)
            { }

            public static Animation Forward = new Animation("Forward");

            public static Animation Climb = new Animation("Climb");

            public static Animation Roll = new Animation("Roll");

            public static Animation Turn = new Animation("Turn");
        }

        /// <summary>
        /// These speed-up times and increments are passed to the climb, roll and turn sequencers in
        /// the constructor.
        /// </summary>
        protected TimeSpan climbSpeedUpTime = new TimeSpan(0, 0, 0, 0, 1000);

        protected float climbIncrement = 0.0012f;

        protected TimeSpan rollSpeedUpTime = new TimeSpan(0, 0, 0, 0, 800);

        protected float rollIncrement = 0.0009f;

        protected TimeSpan turnSpeedUpTime = new TimeSpan(0, 0, 0, 0, 900);

        protected float turnIncrement = 0.0016f;

        /// <summary>
        /// Pitch deltas in radians for climb(): pulling up decreases rotationX and diving increases
        /// it.
        /// </summary>
        public const float PullUpDeltaQuarter = -(float)(Math.PI / 2);

        public const float PullUpDeltaUpsideDown = -(float)Math.PI;

        public const float PullUpDeltaLooping = -(float)(Math.PI * 2);

        public const float DiveDeltaQuarter = (float)(Math.PI / 2);

        public const float DiveDeltaUpsideDown = (float)Math.PI;

        public const float DiveDeltaLooping = (float)(Math.PI * 2);

        /// <summary>
        /// climb() rejects a climbSpeed outside PullUpSpeedMinimum to PullUpSpeedMaximum, 0.1 to 8
        /// inclusive; the Dive bounds hold the same values.
        /// </summary>
        public const float PullUpSpeedMaximum = 8f;

        public const float PullUpSpeedMinimum = 0.1f;

        public const float PullUpSpeedFast = 4f;

        public const float PullUpSpeedMedium = 2f;

        public const float PullUpSpeedSlow = 1f;

        public const float DiveSpeedMaximum = 8f;

        public const float DiveSpeedMinimum = 0.1f;

        public const float DiveSpeedFast = 4f;

        public const float DiveSpeedMedium = 2f;

        public const float DiveSpeedSlow = 1f;

        /// <summary>
        /// Roll deltas in radians for roll(): clockwise is positive and counterclockwise negative.
        /// </summary>
        public const float RollDeltaQuarterClockwise = (float)(Math.PI / 2);

        public const float RollDeltaHalfClockwise = (float)Math.PI;

        public const float RollDeltaFullClockwise = (float)(Math.PI * 2);

        public const float RollDeltaQuarterCounterClockwise = -(float)(Math.PI / 2);

        public const float RollDeltaHalfCounterClockwise = -(float)Math.PI;

        public const float RollDeltaFullCounterClockwise = -(float)(Math.PI * 2);

        /// <summary>
        /// roll() accepts only speeds from 0.1 to 2 inclusive.
        /// </summary>
        public const float RollSpeedMaximum = 2f;

        public const float RollSpeedMinimum = 0.1f;

        public const float RollSpeedFast = 1.5f;

        public const float RollSpeedMedium = 1f;

        public const float RollSpeedSlow = 0.5f;

        /// <summary>
        /// Yaw deltas for turn(): clockwise is negative, the opposite sign convention to the roll
        /// deltas.
        /// </summary>
        public const float TurnDeltaQuarterClockwise = -(float)(Math.PI / 2);

        public const float TurnDeltaHalfClockwise = -(float)Math.PI;

        public const float TurnDeltaFullClockwise = -(float)(Math.PI * 2);

        public const float TurnDeltaQuarterCounterClockwise = (float)(Math.PI / 2);

        public const float TurnDeltaHalfCounterClockwise = (float)Math.PI;

        public const float TurnDeltaFullCounterClockwise = (float)(Math.PI * 2);

        /// <summary>
        /// turn() accepts 0.01 to π/90 (about 0.0349); the named speeds from π/100 down to π/180
        /// (about 0.0175) all lie inside that range.
        /// </summary>
        public const float TurnSpeedMaximum = (float)Math.PI / 90f;

        public const float TurnSpeedMinimum = 0.01f;

        public const float TurnSpeedVeryFast = (float)Math.PI / 100f;

        public const float TurnSpeedFast = (float)Math.PI / 120f;

        public const float TurnSpeedMedium = (float)Math.PI / 140f;

        public const float TurnSpeedSlow = (float)Math.PI / 160f;

        public const float TurnSpeedVerySlow = (float)Math.PI / 180f;

        private Sequencer forwardSequencer;

        private Sequencer climbSequencer;

        private Sequencer rollSequencer;

        private Sequencer turnSequencer;

        /// <summary>
        /// This is extra bank that getRoll adds to rotationZ during a turn. It affects
        /// getTransformation but not the direction base.update moves along, which reads rotationZ
        /// alone.
        /// </summary>
        protected float turnRoll;

        public const float TurnRollMaximum = (float)(Math.PI / 6);

        /// <summary>
        /// Signed bank target of the current turn, set by turn() to +π/6, -π/6 or 0.
        /// </summary>
        protected float turnRollMaximum;

        protected Sequencer turnRollSequencer;

        public VesselAnimator() :
            this(Vector3.Zero)
        { }

        public VesselAnimator(Vector3 position) :
            this(position, 0f, 0f, 0f, 0f)
        { }

        /// <summary>
        /// Arguments are reordered for the base constructor: pitch becomes rotationX, yaw becomes
        /// rotationY and roll becomes rotationZ.
        /// </summary>
        public VesselAnimator(Vector3 position, float yaw, float pitch, float roll, float speed)
            : base(position, pitch, yaw, roll, speed)
        {
            forwardSequencer = new Sequencer(new TimeSpan(0, 0, 0), 1);
            climbSequencer = new ModuloSequencer(climbSpeedUpTime, climbIncrement, (float)(Math.PI * 2));
            rollSequencer = new ModuloSequencer(rollSpeedUpTime, rollIncrement, (float)(Math.PI * 2));
            turnSequencer = new ModuloSequencer(turnSpeedUpTime, turnIncrement, (float)(Math.PI * 2));
            // State changes of the turn sequencer drive the bank back out; see stateChanged.
            turnSequencer.stateChanged += stateChanged;
            // The bank sequencer runs for half the turn speed-up time, 450 ms. Its rate is π/3
            // divided by 900 ms, about 0.00116 per millisecond.
            turnRollSequencer = new Sequencer(new TimeSpan(turnSpeedUpTime.Ticks / 2), (float)Math.PI / 3f / (float)turnSpeedUpTime.TotalMilliseconds);
        }

        /// <summary>
        /// When the turn starts slowing down, the bank is run from its maximum back by the same
        /// amount toward zero. When the turn ends, the bank sequencer is stopped.
        /// </summary>
        public void stateChanged(object source, StateChangedEventArgs eventArgs)
        {
            if (eventArgs.newState == Sequencer.AnimationState.SlowDown)
                turnRollSequencer.start(eventArgs.gameTime, turnRollMaximum, -turnRollMaximum, 1);
            if (eventArgs.newState == Sequencer.AnimationState.Inactive)
                turnRollSequencer.stop(eventArgs.gameTime);
        }

        public event CompletedEventHandler completed;

        /// <summary>
        /// The event is raised with this animator as sender, not the source argument; with no
        /// subscribers nothing happens.
        /// </summary>
        protected void onCompleted(object source, AnimationCompletedEventArgs eventArguments)
        {
            if (completed != null)
                completed(this, eventArguments);
        }

        public float getYaw()
        {
            return rotationY;
        }

        public float getPitch()
        {
            return rotationX;
        }

        /// <summary>
        /// Includes the turn bank, so the result can differ from the rotationZ that setRoll wrote.
        /// </summary>
        public float getRoll()
        {
            return rotationZ + turnRoll;
        }

        public Vector3 getYawPitchRoll()
        {
            return new Vector3(getYaw(),
                getPitch(), getRoll());
        }

        public override Matrix getTransformation()
        {
            return
                Matrix.CreateFromYawPitchRoll(getYaw(), getPitch(), getRoll()) *
                Matrix.CreateTranslation(position);
        }

        public void setYaw(float yawAngle)
        {
            this.rotationY = yawAngle;
        }

        public void setPitch(float pitchAngle)
        {
            this.rotationX = pitchAngle;
        }

        public void setRoll(float rollAngle)
        {
            this.rotationZ = rollAngle;
        }

        /// <summary>
        /// Vector components follow getYawPitchRoll: X is yaw, Y is pitch and Z is roll.
        /// </summary>
        public void setYawPitchRoll(Vector3 yawPitchRoll)
        {
            this.rotationY = yawPitchRoll.X;
            this.rotationX = yawPitchRoll.Y;
            this.rotationZ = yawPitchRoll.Z;
        }

        /// <summary>
        /// The rate handed to the sequencer is the current speed times speedScale.
        /// </summary>
        public void forward(GameTime gameTime, float distance, float speedScale)
        {
            forwardSequencer.start(gameTime, 0f, distance, speed * speedScale);
        }

        public void climb(GameTime gameTime, float climbDelta, float climbSpeed)
        {
            // Only the speed is range-checked; climbDelta may be any value.
            if (climbSpeed < PullUpSpeedMinimum || climbSpeed > PullUpSpeedMaximum)
                throw new ArgumentOutOfRangeException("Invalid climbSpeed");
            climbSequencer.start(gameTime, rotationX, climbDelta, climbSpeed);
        }

        public void roll(GameTime gameTime, float rollDelta, float rollSpeed)
        {
            if (rollSpeed < RollSpeedMinimum || rollSpeed > RollSpeedMaximum)
                throw new ArgumentOutOfRangeException("Invalid rollSpeed");

            rollSequencer.start(gameTime, rotationZ, rollDelta, rollSpeed);
        }

        public void turn(GameTime gameTime, float turnDelta, float turnSpeed)
        {
            if (turnSpeed < TurnSpeedMinimum || turnSpeed > TurnSpeedMaximum)
                throw new ArgumentOutOfRangeException("Invalid turnSpeed");

            // A turn starts two sequencers: yaw from its current value, and the bank from 0 toward
            // turnRollMaximum. For example, turnDelta π/2 gives a bank target of +π/6, and
            // turnDelta 0 gives 0.
            turnSequencer.start(gameTime, rotationY, turnDelta, turnSpeed);
            turnRollMaximum = Math.Sign(turnDelta) * TurnRollMaximum;
            turnRollSequencer.start(gameTime, 0, turnRollMaximum, 1);
        }

        public override void update(GameTime gameTime)
        {
            // The forward sequencer's value is not used here; only its completion is reported, and
            // the movement itself comes from base.update.
            if (forwardSequencer.isActive())
            {
                forwardSequencer.update(gameTime);
                if (!forwardSequencer.isActive())
                    onCompleted(this, new AnimationCompletedEventArgs(Animation.Forward, gameTime));
            }

            if (climbSequencer.isActive())
            {
                // Each active sequencer overwrites its angle, and completed fires in the same call
                // that first finds the sequencer stopped.
                rotationX = (float)climbSequencer.update(gameTime);
                if (!climbSequencer.isActive())
                    onCompleted(this, new AnimationCompletedEventArgs(Animation.Climb, gameTime));
            }

            if (rollSequencer.isActive())
            {
                rotationZ = (float)rollSequencer.update(gameTime);
                if (!rollSequencer.isActive())
                    onCompleted(this, new AnimationCompletedEventArgs(Animation.Roll, gameTime));
            }

            if (turnSequencer.isActive())
            {
                rotationY = (float)turnSequencer.update(gameTime);
                if (!turnSequencer.isActive())
                    onCompleted(this, new AnimationCompletedEventArgs(Animation.Turn, gameTime));
            }

            // The bank is zero outside a turn. During a turn it is held at turnRollMaximum
            // whenever the bank sequencer is not running, and otherwise follows that sequencer.
            if (!turnSequencer.isActive())
            {
                turnRoll = 0;
            }
            else
            {
                if (!turnRollSequencer.isActive())
                {
                    turnRoll = turnRollMaximum;
                }
                else
                {
                    turnRoll = (float)turnRollSequencer.update(gameTime);
                }
            }

            // Runs last so the movement step uses the angles set earlier in this call.
            base.update(gameTime);
        }
    }
}
