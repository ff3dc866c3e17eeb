/*
 * Supplies one position. MovingFollowerCamera uses it as its look-at target.
 */
using Microsoft.Xna.Framework;

namespace Draranor.Interfaces {
    public interface IPositionProvider {
        Vector3 getPosition();
    }
}
