/*
 * Moves a value from a start to start plus a delta along a profile that speeds up, runs at a
 * constant rate, then slows down, with every phase timed from the game's real time. start computes
 * the absolute times where the phases end and enters SpeedUp. Each update reads the clock,
 * switches to the phase that time lies in, raising stateChanged on each switch, and returns
 * getValue. Once the end has passed, update returns the target and goes Inactive. Callers call
 * start once, then update while isActive holds.
 */
using System;
using Microsoft.Xna.Framework;



namespace Draranor.Animators
{
    
    public delegate void StateChangedEventHandler(Object source, StateChangedEventArgs eventArguments);

    
    
    public class StateChangedEventArgs : EventArgs
    {
        public GameTime gameTime;
        public Sequencer.AnimationState newState;



        public StateChangedEventArgs(Sequencer.AnimationState newState, GameTime gameTime)
        {
            this.gameTime = gameTime;
            this.newState = newState;
        }
    }



    public class Sequencer
    {
        public enum AnimationState
        {
            Inactive,
            SpeedUp,
            Run,
            SlowDown
        }



        /// <summary>
        /// Value change per millisecond during Run, the peak rate.
        /// </summary>
        private float runIncrement;
        /// <summary>
        /// Time to reach the peak rate from rest; slowing down takes the same time.
        /// </summary>
        private TimeSpan speedUpTimeSpan;



        private float scalingFactor;
        private float startValue;
        private float targetDelta;
        private float targetValue;



        /// <summary>
        /// Absolute times on TotalRealTime, fixed by start; update must be fed the same clock.
        /// </summary>
        private TimeSpan startTime;
        private TimeSpan speedUpCompleteTime;
        private TimeSpan runCompleteTime;
        private TimeSpan slowDownCompleteTime;
        private TimeSpan currentTime;
        private AnimationState state;



        public Sequencer(TimeSpan speedUpTime, float runIncrement)
        {
            this.speedUpTimeSpan = speedUpTime;
            this.runIncrement = runIncrement;
            state = AnimationState.Inactive;
        }



        protected void setState(AnimationState newState, GameTime gameTime)
        {
            // The field is set before the event fires, so handlers calling getState see the new
            // state.
            state = newState;
            onStateChanged(this, new StateChangedEventArgs(newState, gameTime));
        }



        public event StateChangedEventHandler stateChanged;



        protected void onStateChanged(Object source, StateChangedEventArgs eventArguments)
        {
            if (stateChanged != null)
            {
                stateChanged(this, eventArguments);
            }
        }



        public float getStartValue()
        {
            return startValue;
        }



        public float getTargetValue()
        {
            return targetValue;
        }



        public float getTargetDelta()
        {
            return targetDelta;
        }



        public AnimationState getState()
        {
            return state;
        }



        public virtual float getValue()
        {
            double x;

            switch (state)
            {
                case AnimationState.SpeedUp:
                    x = currentTime.TotalMilliseconds - startTime.TotalMilliseconds;
                    // Constant acceleration from rest, reaching runIncrement per millisecond after
                    // speedUpTimeSpan. With runIncrement 0.01 and speedUpTimeSpan 1000, the value
                    // has moved 5 when speed-up ends.
                    return (float)(Math.Sign(targetDelta) * runIncrement / (2 * speedUpTimeSpan.TotalMilliseconds) * x * x + startValue);

                case AnimationState.Run:
                    // A line whose time origin is shifted by half the speed-up span, so it meets
                    // the speed-up curve where that phase ends. At 1000 ms it gives 0.01 × 500 =
                    // 5.
                    x = speedUpTimeSpan.TotalMilliseconds / 2 + startTime.TotalMilliseconds;
                    return (float)(Math.Sign(targetDelta) * runIncrement * (currentTime.TotalMilliseconds - x) + startValue);

                case AnimationState.SlowDown:
                    // x runs from minus the slow-down length up to 0, so the curve mirrors the
                    // speed-up and lands exactly on the target when x is 0. Math.Sign makes
                    // negative deltas move downward.
                    x = currentTime.TotalMilliseconds - slowDownCompleteTime.TotalMilliseconds;
                    return (float)(targetDelta - Math.Sign(targetDelta) * runIncrement / (2 * speedUpTimeSpan.TotalMilliseconds) * x * x + startValue);
            }

            throw new InvalidOperationException("Sequencer inactive.");
        }



        public bool isActive()
        {
            return (state != AnimationState.Inactive);
        }



        public void start(GameTime gameTime, float targetDelta)
        {
            start(gameTime, 0, targetDelta, 1);
        }



        public void start(GameTime gameTime, float startValue, float targetDelta)
        {
            start(gameTime, startValue, targetDelta, 1);
        }



        public void start(GameTime gameTime, float startValue, float targetDelta, float scalingFactor)
        {
            if (state != AnimationState.Inactive)
            {
                throw new InvalidOperationException("Sequencer active");
            }

            // A scaling factor of zero or less is rejected, although nothing else uses the
            // factor.
            if (scalingFactor <= 0.0)
            {
                throw new InvalidOperationException("Zero or negative scaling factor");
            }

            this.startValue = startValue;
            this.targetDelta = targetDelta;
            this.targetValue = startValue + targetDelta;
            this.scalingFactor = scalingFactor;

            startTime = gameTime.TotalRealTime;

            // If a full speed-up and slow-down would overshoot, the profile is a triangle with no
            // Run phase. A zero delta also lands here, making every end time equal to startTime.
            if (runIncrement * speedUpTimeSpan.TotalMilliseconds > Math.Abs(this.targetDelta))
            {
                // Each half covers |delta|/2. Example: delta 4, runIncrement 0.01, span 1000 gives
                // sqrt(400000), about 632 ms, reaching 2 and then 4 at about 1264 ms. The
                // milliseconds are truncated to an integer.
                TimeSpan deltaSpeedUpTimeSpan = new TimeSpan(0, 0, 0, 0, (Int32)Math.Sqrt(Math.Abs(this.targetDelta) / runIncrement * speedUpTimeSpan.TotalMilliseconds));
                
                speedUpCompleteTime = startTime + deltaSpeedUpTimeSpan;
                runCompleteTime = speedUpCompleteTime;
                slowDownCompleteTime = speedUpCompleteTime + deltaSpeedUpTimeSpan;
            }
            else
            {
                speedUpCompleteTime = startTime + speedUpTimeSpan;
                // Run ends when |delta|/runIncrement has passed. Example: delta 20 gives phase
                // ends at 1000, 2000 and 3000 ms, with values 5, 15 and 20.
                runCompleteTime = new TimeSpan(0, 0, 0, 0, (int)(Math.Abs(this.targetDelta) / runIncrement)) + startTime;
                slowDownCompleteTime = runCompleteTime + speedUpTimeSpan;
            }

            setState(AnimationState.SpeedUp, gameTime);
        }



        public void stop(GameTime gameTime)
        {
            setState(AnimationState.Inactive, gameTime);
        }



        public virtual double update(GameTime gameTime)
        {
            if (state == AnimationState.Inactive)
            {
                throw new InvalidOperationException("Sequencer inactive");
            }

            currentTime = gameTime.TotalRealTime;

            // Determine state
            if (currentTime < speedUpCompleteTime)
            {
                // The event fires only when the phase changes. If one frame jumps past a whole
                // phase, that phase raises no event.
                if (state != AnimationState.SpeedUp)
                {
                    setState(AnimationState.SpeedUp, gameTime);
                }
            }
            else if (currentTime < runCompleteTime)
            {
                if (state != AnimationState.Run)
                {
                    setState(AnimationState.Run, gameTime);
                }
            }
            else if (currentTime < slowDownCompleteTime)
            {
                if (state != AnimationState.SlowDown)
                {
                    setState(AnimationState.SlowDown, gameTime);
                }
            }
            else
            {
                // When the time has passed, the value is the slow-down curve's at its end, the
                // target; the state becomes Inactive, and a further update throws, so callers must
                // check isActive first.
                currentTime = slowDownCompleteTime;
                state = AnimationState.SlowDown;
                double result = getValue();
                setState(AnimationState.Inactive, gameTime);
                return result;
            }

            // The value is computed under the state that the current time lies in.
            return getValue();
        }
    }



    // --------------------------------------------------------------------
    // ModuloSequencer
    // --------------------------------------------------------------------

    class ModuloSequencer : Sequencer
    {
        private float modulo;



        public ModuloSequencer(TimeSpan speedUpTime, float runIncrement, float modulo) : base (speedUpTime, runIncrement)
        {
            this.modulo = modulo;
        }



        public override float getValue()
        {
            // C# float remainder keeps the dividend's sign, so -370 % 360 is -10. update calls
            // this override through the virtual call, so its results are wrapped too.
            return base.getValue() % modulo;
        }
    }
}
