using UnityEngine;

/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class ObstacleAi : MonoBehaviour
{
    protected Item m_item;

    protected Animator m_animator;

    protected virtual void Awake()
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected virtual void OnInit()
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected virtual void OnRemove()
    {
        throw new System.NotImplementedException("Run issue");
    }

    protected virtual void UpdateAnim()
    {
        throw new System.NotImplementedException("Run issue");
    }
}
