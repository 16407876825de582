/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class SceneHelper
{
    public float trackWidth { get { throw new System.NotImplementedException("Run issue"); } }
}
