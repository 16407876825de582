/// <summary>
/// How a start-item buy in the infinite shop ended.
/// </summary>
public enum BuyResult
{
    Success,
    Fail,
    Interrupt,
}
