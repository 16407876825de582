/// <summary>
/// Stand-in until the Run issue: a run mode (a class, since callers name its nested enums).
/// </summary>
public class IKupaoMode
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

    public Types type { get { throw new System.NotImplementedException("Run issue"); } }
}
