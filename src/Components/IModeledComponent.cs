/*
 * Exposes a component's model together with its position offset and per-axis scales.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draranor.Components {
    public interface IModeledComponent {
        Vector3 getModelPositionOffset();
        Model getModel();
        Vector3 getScales();
    }
}
