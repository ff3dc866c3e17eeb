/*
 * Contract for objects that render through a camera and effect under a transparency handling mode.
 */
using Microsoft.Xna.Framework.Graphics;
using Draranor.Cameras;
using static Draranor.Types.TTransparencyHandling;

namespace Draranor.Interfaces {
    public interface IDrawable {
        void draw(Camera camera, Effect effects, TransparencyHandling handling);
    }
}
