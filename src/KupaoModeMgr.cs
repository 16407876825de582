/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class KupaoModeMgr
{
    public bool infiniteMode { get { throw new System.NotImplementedException("Run issue"); } }

    public bool taskMode { get { throw new System.NotImplementedException("Run issue"); } }

    public IKupaoMode KupaoMode { get { throw new System.NotImplementedException("Run issue"); } }

    public T To<T>() where T : IKupaoMode
    {
        throw new System.NotImplementedException("Run issue");
    }
}
