/*
 * Entry point that picks a mode from the screen saver command line. "/c…" opens the settings form.
 * "/p <handle>" embeds a screen saver sized to that window. Anything else runs it normally.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Draranor.ScreenSaver;
using Draranor.WindowsUtilities;

namespace Draranor.CombatTraining {
    static class Program {
        public const string TitleLine1 = "Combat";
        public const string TitleLine2 = "Training";
        public const string SubtitleLine = "screen saver";
        public const string Version = "v2-1";
        public const string CreditsLine1 = "Created by Sam Sample - Get it for free at http://screensavers.example";
        public const string CreditsLine2 = "Battlestar Galactica model by Alex Example  (minor modifications by Jordan Placeholder)";
        public const string CreditsLine3 = "Viper TOS model by Chris Demo";
        public const string CreditsLine4 = "Galaxy image by NASA";
        public const string SeeAlso = "See also http://www.scifi3d.com/ and http://battlestarfanfilms.com/ for more free 3D models.";
        public const string Copyright = "All Battlestar Galactical related models, textures etc. copyright by battlestargalactica.com.";

        /// <summary>
        /// GetWindowRect fills four ints in the order left, top, right, bottom.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr GetWindowRect(IntPtr windowHandle, int[] windowRectangle);
        [DllImport("user32.dll")]
        static extern IntPtr SetParent(IntPtr childHandle, IntPtr parentHandle);


        /// <summary>
        /// Program entry point
        /// </summary>
        [STAThread]
        static void Main(string[] arguments) {

            /* If started with /c, display a configuration form */
            if((arguments.Length == 1) && (arguments[0].StartsWith("/c"))) {
                // StartsWith also accepts forms such as "/c:1234", but only when it is the sole
                // argument.
                Application.Run((new SettingsForm()));
            }

            /* If started with /p followed by the handle of an existing window, display the screen saver in it */
            else if((arguments.Length == 2) && (arguments[0].Equals("/p"))) {
                // The handle arrives as decimal text, and long.Parse throws if it is not numeric.
                long parentWindowHandle = long.Parse(arguments[1]);
                int[] rectangle = new int[4];
                GetWindowRect((IntPtr)parentWindowHandle, rectangle);

                // Width and height are right minus left and bottom minus top. A rectangle of
                // (10,20,162,132) gives 152 by 112.
                using (CombatTrainingScreenSaver screenSaver = new CombatTrainingScreenSaver(true, rectangle[2] - rectangle[0], rectangle[3] - rectangle[1])) {
                    // Reparenting makes the game window a child of the given window, so it renders
                    // inside it.
                    SetParent(screenSaver.Window.Handle, (IntPtr)parentWindowHandle);
                    screenSaver.Run();
                }
            }

            /* Otherwise, start normally */
            else {
                // Also reached by no arguments, "/s", or "/c" followed by a second argument.
                using (CombatTrainingScreenSaver screenSaver = new CombatTrainingScreenSaver()) {
                    screenSaver.Run();
                }
            }
        }
    }
}
