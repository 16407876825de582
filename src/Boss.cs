using UnityEngine;

/// <summary>
/// Stand-in until the Combat issue: only the members its callers need.
/// </summary>
public class Boss : MonoBehaviour
{
    public bool isDead { get { throw new System.NotImplementedException("Combat issue"); } }

    public bool isEnd { get { throw new System.NotImplementedException("Combat issue"); } }

    public void Initialize()
    {
        throw new System.NotImplementedException("Combat issue");
    }

    public void OnSummonMonsterKilled(Vector3 pos)
    {
        throw new System.NotImplementedException("Combat issue");
    }
}
