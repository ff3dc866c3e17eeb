/*
 * Contract for objects that load their assets through a content manager.
 */
using Microsoft.Xna.Framework.Content;

namespace Draranor.Interfaces {
    public interface ILoadable {
        void load(ContentManager contentManager);
    }
}
