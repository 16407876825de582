using UnityEngine;

/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class LayerDefine : MonoBehaviour
{
    public static LayerDefine Instance { get { throw new System.NotImplementedException("Run issue"); } }

    public Transform Roles { get { throw new System.NotImplementedException("Run issue"); } }

    public Transform Items { get { throw new System.NotImplementedException("Run issue"); } }

    public Transform Effects { get { throw new System.NotImplementedException("Run issue"); } }

    public void LoopItems(System.Func<Item, bool> visit)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
