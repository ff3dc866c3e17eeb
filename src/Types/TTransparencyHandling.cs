/*
 * The four TransparencyHandling choices that ModeledActor.draw uses to pick opaque and blended
 * passes.
 */
namespace Draranor.Types
{
    public class TTransparencyHandling
    {
        public enum TransparencyHandling
        {
            DrawAll = 0, DrawNone = 1, DrawOpaque = 2, DrawTransparent = 3
        }
    }
}
