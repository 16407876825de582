/// <summary>
/// A run mode.
/// </summary>
public abstract class IKupaoMode
{
    public enum Types
    {
        Infinite,
        Task,
    }

    public enum TransmitTypes
    {
        None,
        Boss,
    }

    /// <summary>
    /// The stage the run is to be on: the portal sets Boss, the boss's victory None.
    /// </summary>
    public TransmitTypes transmit;

    public abstract Types type { get; }
}
