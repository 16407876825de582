using UnityEngine;

/// <summary>
/// The run scene's layers: roles, map items and effects.
/// </summary>
public class LayerDefine : MonoBehaviour
{
    public static LayerDefine Instance;

    public Transform Roles;

    public Transform Items;

    public Transform Effects;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Visits the active map items until visit returns true.
    /// </summary>
    public void LoopItems(System.Func<Item, bool> visit)
    {
        Item[] items = Items.GetComponentsInChildren<Item>();
        for (int i = 0; i < items.Length; ++i)
        {
            if (visit(items[i]))
                return;
        }
    }
}
