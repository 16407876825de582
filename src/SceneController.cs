using UnityEngine;

/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class SceneController : MonoBehaviour
{
    public enum Types
    {
        Boss,
    }

    protected PieceController[] controllers;

    public virtual Types type { get { throw new System.NotImplementedException("Run issue"); } }

    protected virtual void Awake()
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected virtual void Start()
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected virtual void Update()
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected virtual void OnShow(bool show)
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected void ClearDynamicObjects()
    {
        throw new System.NotImplementedException("Run issue");
    }
}
