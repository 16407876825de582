/// <summary>
/// A run mode (a class, since callers name its nested enums).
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
    }

    public TransmitTypes transmit;

    public abstract Types type { get; }
}
