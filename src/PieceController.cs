/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class PieceController
{
    public ConfigPieceData data { get { throw new System.NotImplementedException("Run issue"); } }

    public void Create()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void Show(bool show)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void Clear()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void OnPieceEnter(Piece piece)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void OnPieceLeave(Piece piece)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
