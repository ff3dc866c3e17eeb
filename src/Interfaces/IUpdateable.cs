/*
 * Contract for objects that advance their state from a GameTime.
 */
using Microsoft.Xna.Framework;

namespace Draranor.Interfaces {
    public interface IUpdateable {
        void update(GameTime gameTime); 
    }
}
