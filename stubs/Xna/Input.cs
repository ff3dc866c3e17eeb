// Stand-in for the XNA Framework 3.1: keyboard, mouse and game pad states, read from the game's window.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Windows virtual-key codes, as in Windows Forms; only the keys that are named in the code.
    /// </summary>
    public enum Keys { None = 0, Space = 32 }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        private readonly Keys[] pressedKeys;

        internal KeyboardState(Keys[] pressedKeys)
        {
            this.pressedKeys = pressedKeys;
        }

        public bool IsKeyDown(Keys key)
        {
            return pressedKeys.Contains(key);
        }

        public Keys[] GetPressedKeys()
        {
            return (Keys[])pressedKeys.Clone();
        }
    }

    /// <summary>
    /// The keys held down in the game window, kept by its key events.
    /// </summary>
    public static class Keyboard
    {
        internal static readonly HashSet<Keys> heldKeys = new HashSet<Keys>();

        public static KeyboardState GetState()
        {
            return new KeyboardState(heldKeys.ToArray());
        }
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public int ScrollWheelValue { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
        public ButtonState MiddleButton { get; internal set; }
        public ButtonState RightButton { get; internal set; }
        public ButtonState XButton1 { get; internal set; }
        public ButtonState XButton2 { get; internal set; }
    }

    /// <summary>
    /// The pointer's position in the game window, its buttons and the wheel's total.
    /// </summary>
    public static class Mouse
    {
        internal static Control window;
        internal static int scrollWheelValue;

        public static MouseState GetState()
        {
            System.Drawing.Point position = window.PointToClient(Control.MousePosition);
            MouseButtons buttons = Control.MouseButtons;
            return new MouseState {
                X = position.X, Y = position.Y, ScrollWheelValue = scrollWheelValue,
                LeftButton = state(buttons, MouseButtons.Left), MiddleButton = state(buttons, MouseButtons.Middle),
                RightButton = state(buttons, MouseButtons.Right), XButton1 = state(buttons, MouseButtons.XButton1),
                XButton2 = state(buttons, MouseButtons.XButton2)
            };
        }

        private static ButtonState state(MouseButtons buttons, MouseButtons button)
        {
            return (buttons & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    /// <summary>
    /// The stand-in has no game pads: none is connected.
    /// </summary>
    public struct GamePadState
    {
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }
}
