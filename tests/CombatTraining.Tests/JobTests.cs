/*
 * End-to-end runs of the screen saver's entry point under an X display. The configure run calls
 * the non-public Main in this process. A WinForms timer then reads every text in the open dialog
 * and clicks its one button. The full-screen and preview runs start the saver as a separate
 * process, whose output is captured. xdotool sends input or finds windows, and xwininfo lists the
 * host window's children.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Draranor.CombatTraining;
using Xunit;

namespace CombatTraining.Tests
{
    /// <summary>
    /// The three ways Windows starts the screen saver, run as it runs them.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// A WaitForExit that returns false after this long shows that the saver was still running
        /// well after it started.
        /// </summary>
        private const int PastSplashMilliseconds = 6000;

        /// <summary>
        /// This walks depth-first through the control and all its descendants, so labels nested in
        /// panels are collected too.
        /// </summary>
        private static void ControlTexts(Control control, List<string> texts)
        {
            texts.Add(control.Text);
            foreach (Control child in control.Controls)
                ControlTexts(child, texts);
        }

        [Fact]
        public void ConfigureShowsVersionAndCreditsAndCloses()
        {
            List<string> texts = new List<string>();
            // The timer ticks on this thread's message loop. Main blocks here while its dialog
            // pumps that loop, which lets Tick run during the call.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (sender, eventArgs) => {
                // The timer is stopped first, so that the dialog is read and closed only once.
                timer.Stop();
                Form form = Application.OpenForms.Cast<Form>().Single();
                ControlTexts(form, texts);
                // Buttons are searched one level down only, among the children of the form's
                // direct children. Exactly one button must be found there, or Single throws.
                form.Controls.OfType<Control>().SelectMany(panel => panel.Controls.OfType<Button>()).Single().PerformClick();
            };
            timer.Start();

            // Returns once the dialog is closed.
            typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { "/c:1234" } });

            // All texts are joined, so each expected line only has to appear inside some control's
            // text.
            string shown = string.Join("\n", texts);
            foreach (string line in new[] { Program.Version, Program.CreditsLine1, Program.CreditsLine2, Program.CreditsLine3, Program.CreditsLine4, Program.Copyright })
                Assert.Contains(line, shown);
            // The button click must have closed the dialog, leaving no form open.
            Assert.Empty(Application.OpenForms);
        }

        private static void Hold(string button, string down, string up)
        {
            // Holding for 300 ms lets the saver's polling see the press. The button is a key name,
            // or a mouse button number for the mouse events.
            TestSupport.Run("xdotool", down + " " + button);
            Thread.Sleep(300);
            TestSupport.Run("xdotool", up + " " + button);
        }

        [Theory]
        [InlineData("key")]
        [InlineData("mouse button")]
        [InlineData("mouse move")]
        public void FullScreenRunsPastSplashUntilInput(string input)
        {
            StringBuilder output = new StringBuilder();
            using (Process process = TestSupport.StartScreenSaver("/s", output))
            {
                Assert.False(process.WaitForExit(PastSplashMilliseconds), "ended by itself: " + output);

                // Space alone is ignored.
                Hold("space", "keydown", "keyup");
                Assert.False(process.WaitForExit(1000), "Space ended it");

                if (input == "key")
                    Hold("a", "keydown", "keyup");
                else if (input == "mouse button")
                    Hold("1", "mousedown", "mouseup");
                else
                    TestSupport.Run("xdotool", "mousemove_relative 20 20");

                Assert.True(process.WaitForExit(5000), input + " did not end it");
                Assert.Equal(0, process.ExitCode);
                // A clean end means exit code 0 and no exception text in the captured output.
                Assert.DoesNotContain("Exception", output.ToString());
            }
        }

        [Fact]
        public void PreviewRunsInsideHostWindowUntilItCloses()
        {
            // The process id makes the title unique, so the window search below finds only this
            // test's host.
            string title = "Preview host " + Process.GetCurrentProcess().Id;
            StringBuilder hostOutput = new StringBuilder(), output = new StringBuilder();
            // xmessage with an empty message serves as a 320 × 240 host window, the way a preview
            // pane would be.
            using (Process host = TestSupport.Start("xmessage", "-title \"" + title + "\" -geometry 320x240 \"\"", hostOutput))
            {
                // --sync waits until a window with this title exists. Only the first id found is
                // used.
                string hostId = TestSupport.Run("xdotool", "search --sync --name \"" + title + "\"").Trim().Split('\n')[0];
                // The children are listed before the saver starts, so that its window can later be
                // found as the difference.
                string[] hostChildren = TestSupport.Run("xwininfo", "-children -id " + hostId).Split('\n');

                using (Process process = TestSupport.StartScreenSaver("/p " + hostId, output))
                {
                    Assert.False(process.WaitForExit(PastSplashMilliseconds), "ended by itself: " + output);

                    // The saver's window is a new child of the host, over all of it.
                    string[] newChildren = TestSupport.Run("xwininfo", "-children -id " + hostId).Split('\n').Except(hostChildren).ToArray();
                    // Exactly one new child must have the host's full size at offset 0,0.
                    Assert.Single(newChildren, child => child.Contains("320x240+0+0"));

                    // Killing the host destroys the window that the saver lives in. The saver must
                    // then exit by itself, with code 0, within 5 s.
                    host.Kill();
                    Assert.True(process.WaitForExit(5000), "did not end with its host window");
                    Assert.Equal(0, process.ExitCode);
                }
            }
        }
    }
}
