namespace Draranor.Interfaces {
    /// <summary>
    /// Gives a vessel's position and its yaw, pitch and roll, so cameras can follow and ride it.
    /// </summary>
    public interface IVesselDataProvider : IPositionProvider, IYawRollPitchProvider {
    }
}
