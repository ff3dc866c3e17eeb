/*
 * Unit tests for two kinds of animator, driven by times that TestSupport.At builds from
 * milliseconds. Sequencer tests trace a value moved by a delta through a speed ramp, a constant
 * run and a symmetric slow-down, including a move too short to reach full speed, and a modulo
 * variant that wraps the result. VesselAnimator tests start a turn, roll or climb, step it at 60
 * frames a second and check the reached angle, the single completion event and the bank that a
 * turn adds. An out-of-range speed must throw and leave the vessel untouched.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Draranor.Animators;
using Xunit;

namespace CombatTraining.Tests
{
    public class SequencerTests
    {
        // Full speed 0.1 per millisecond after a 1 s ramp.
        private static Sequencer NewSequencer()
        {
            // The ramp accelerates at 0.1 / 1000 = 0.0001 per ms², so accelerating to full speed
            // covers 0.5 × 0.0001 × 1000² = 50 units.
            return new Sequencer(TimeSpan.FromMilliseconds(1000), 0.1f);
        }

        [Fact]
        public void RampsUpRunsAndSlowsDownToStartPlusDelta()
        {
            Sequencer sequencer = NewSequencer();
            // A move of 1000 from 10: 50 units of ramp up, 50 of slow-down and 900 of run at 0.1
            // per ms, which takes 9000 ms. So the run lasts from 1000 to 10000 ms, and the
            // slow-down ends at 11000.
            sequencer.start(TestSupport.At(0), 10, 1000);

            // Each update gives the value on the curve of the phase that its time lies in.
            Assert.Equal(22.5, sequencer.update(TestSupport.At(500)), 3);
            // At 1500 ms: the 50 of the ramp plus 500 ms × 0.1 = 100, plus the start value 10
            // gives 110.
            Assert.Equal(110, sequencer.update(TestSupport.At(1500)), 3);
            Assert.Equal(Sequencer.AnimationState.Run, sequencer.getState());
            Assert.Equal(460, sequencer.update(TestSupport.At(5000)), 3);
            // At exactly 10000 ms the run has covered all 900 units (10 + 50 + 900 = 960), and the
            // state has already switched to SlowDown.
            Assert.Equal(960, sequencer.update(TestSupport.At(10000)), 3);
            Assert.Equal(Sequencer.AnimationState.SlowDown, sequencer.getState());
            // 500 ms into the slow-down: 0.1 × 500 − 0.5 × 0.0001 × 500² = 37.5 more, giving 960 +
            // 37.5.
            Assert.Equal(997.5, sequencer.update(TestSupport.At(10500)), 3);
            // Past the end it gives the target.
            Assert.Equal(1010, sequencer.update(TestSupport.At(11500)), 3);
            Assert.False(sequencer.isActive());
            Assert.Equal(1010, sequencer.getTargetValue());
        }

        [Fact]
        public void ShortMoveShortensTheRamp()
        {
            Sequencer sequencer = NewSequencer();
            // The single-value start below is assumed here to take a start of 0 and a delta of
            // −25; the negative delta shows that the curve runs downward as well.
            sequencer.start(TestSupport.At(0), 0, -25);

            // The ramp lasts sqrt(25 / 0.1 * 1000) = 500 ms each way, with no run between.
            Assert.Equal(-12.5, sequencer.update(TestSupport.At(500)), 3);
            // Half the distance is reached at the peak, and the sequencer then reports SlowDown at
            // once, with no Run phase.
            Assert.Equal(Sequencer.AnimationState.SlowDown, sequencer.getState());
            Assert.Equal(-25, sequencer.update(TestSupport.At(1000)), 3);
            Assert.False(sequencer.isActive());
        }

        [Fact]
        public void StartWhileActiveAndUpdateWhileInactiveThrow()
        {
            Sequencer sequencer = NewSequencer();
            // An update with no move started must throw.
            Assert.Throws<InvalidOperationException>(() => sequencer.update(TestSupport.At(0)));
            sequencer.start(TestSupport.At(0), 100);
            // A second start while the first move is still running must throw, not restart.
            Assert.Throws<InvalidOperationException>(() => sequencer.start(TestSupport.At(10), 100));
        }

        [Fact]
        public void ModuloSequencerWraps()
        {
            Sequencer sequencer = new ModuloSequencer(TimeSpan.FromMilliseconds(1000), 0.1f, (float)(Math.PI * 2));
            // Half of the 2 distance is 1 = 0.5 × 0.0001 × t², so t ≈ 141.4 ms each way, and the
            // move ends at about 282.8 ms.
            sequencer.start(TestSupport.At(0), 6, 2);
            // A 141 ms ramp each way: 6.5 at 100 ms and then 8, each less a whole turn.
            Assert.Equal(6.5 - Math.PI * 2, sequencer.update(TestSupport.At(100)), 3);
            Assert.Equal(8 - Math.PI * 2, sequencer.update(TestSupport.At(282)), 3);
        }
    }

    public class VesselAnimatorTests
    {
        private readonly List<AnimationCompletedEventArgs> completions = new List<AnimationCompletedEventArgs>();

        private VesselAnimator Animator()
        {
            VesselAnimator animator = new VesselAnimator(Vector3.Zero, 0, 0, 0, 0);
            // Every completion event is recorded so that the tests can check how many fired and
            // which animation each one names.
            animator.completed += (source, eventArgs) => completions.Add(eventArgs);
            return animator;
        }

        /// <summary>
        /// Updates at 60 frames a second until the given time.
        /// </summary>
        private static void Run(VesselAnimator animator, double from, double until)
        {
            // The loop starts with from itself, so a second Run that begins where the last one
            // ended updates that time once more.
            for (double time = from; time <= until; time += 1000.0 / 60)
                animator.update(TestSupport.At(time));
        }

        [Theory]
        [InlineData("Turn")]
        [InlineData("Roll")]
        [InlineData("Climb")]
        public void ManoeuvreReachesItsTargetAndCompletesOnce(string manoeuvre)
        {
            VesselAnimator animator = Animator();
            // A quarter turn to the negative side is used for each manoeuvre. The turn is given
            // speed 0.02, while roll and climb are given 1, which the last test shows are in
            // range.
            float delta = -MathHelper.PiOver2;
            if (manoeuvre == "Turn")
                animator.turn(TestSupport.At(0), delta, 0.02f);
            else if (manoeuvre == "Roll")
                animator.roll(TestSupport.At(0), delta, 1);
            else
                animator.climb(TestSupport.At(0), delta, 1);

            Run(animator, 0, 5000);

            float reached = manoeuvre == "Turn" ? animator.getYaw() : manoeuvre == "Roll" ? animator.getRoll() : animator.getPitch();
            Assert.Equal(delta, reached, 2);
            AnimationCompletedEventArgs completion = Assert.Single(completions);
            // The expected animation is read by reflection from the static member of
            // VesselAnimator.Animation that has the manoeuvre's name. The test therefore expects a
            // member named Turn, Roll and Climb.
            Assert.Equal(typeof(VesselAnimator.Animation).GetField(manoeuvre).GetValue(null), completion.animation);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(-1)]
        public void TurnBanksTheWayItTurnsAndLevelsAtItsEnd(int sign)
        {
            VesselAnimator animator = Animator();
            animator.turn(TestSupport.At(0), sign * MathHelper.PiOver2, 0.02f);

            Run(animator, 0, 700);
            Assert.Equal(sign, Math.Sign(animator.getRoll()));
            // Partway through the turn, the vessel must bank to the same side as the turn and by
            // more than 0.3.
            Assert.True(Math.Abs(animator.getRoll()) > 0.3f);

            Run(animator, 700, 3000);
            Assert.Single(completions);
            // By 3 s the turn has completed exactly once, and the bank must be back to exactly
            // zero, not merely near it.
            Assert.Equal(0, animator.getRoll());
        }

        [Theory]
        [InlineData("Turn", 0.1f)]
        [InlineData("Roll", 3f)]
        [InlineData("Climb", 0.05f)]
        public void OutOfRangeSpeedThrowsBeforeAnythingStarts(string manoeuvre, float speed)
        {
            VesselAnimator animator = Animator();
            Action start;
            if (manoeuvre == "Turn")
                start = () => animator.turn(TestSupport.At(0), MathHelper.PiOver2, speed);
            else if (manoeuvre == "Roll")
                start = () => animator.roll(TestSupport.At(0), MathHelper.PiOver2, speed);
            else
                start = () => animator.climb(TestSupport.At(0), MathHelper.PiOver2, speed);

            // The speeds 0.1 for a turn, 3 for a roll and 0.05 for a climb must be rejected.
            // Compare them with the 0.02 and 1 accepted above.
            Assert.Throws<ArgumentOutOfRangeException>(start);
            Run(animator, 0, 3000);
            Assert.Empty(completions);
            // Three seconds of updates after the failed call must fire no completion and leave
            // yaw, pitch and roll at zero, so the rejected call may not have started anything.
            Assert.Equal(Vector3.Zero, animator.getYawPitchRoll());
        }
    }
}
