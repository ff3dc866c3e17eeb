/*
 * Nine anchor points, each pairing a vertical position (top, middle, bottom) with a horizontal one
 * (left, center, right).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Draranor.Animators;
using Draranor.Cameras;
using Draranor.Interfaces;
using static Draranor.Types.TTransparencyHandling;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace Draranor.SplashScreens {
    public enum Origin { TopLeft, MiddleLeft, BottomLeft, TopCenter, MiddleCenter, BottomCenter, TopRight, MiddleRight, BottomRight }
}
