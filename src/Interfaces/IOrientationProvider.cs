/*
 * Supplies the forward, right and up direction vectors of an orientation.
 */
using Microsoft.Xna.Framework;

namespace Draranor.Interfaces {
    public interface IOrientationProvider {
        Vector3 getForwardDirection();
        Vector3 getRightDirection();
        Vector3 getUpDirection();
    }
}
