using UnityEngine;

/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance { get { throw new System.NotImplementedException("Run issue"); } }

    public float shake { get { throw new System.NotImplementedException("Run issue"); } set { throw new System.NotImplementedException("Run issue"); } }

    public void PushState(string state)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void PopState(string state)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
