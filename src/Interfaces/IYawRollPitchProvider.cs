/*
 * Supplies pitch, roll and yaw separately, and also combined in one vector.
 */
using Microsoft.Xna.Framework;

namespace Draranor.Interfaces {
    public interface IYawRollPitchProvider {
        float getPitch();
        float getRoll();
        float getYaw();
        Vector3 getYawPitchRoll();
    }
}
