using UnityEngine;

/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class Item : MonoBehaviour
{
    public bool isIntegrated;

    public bool isAttracted;

    public static int ComboScore { get { throw new System.NotImplementedException("Run issue"); } }

    public static bool Create(ConfigMapObjectData data, Transform parent, System.Action<Item> onCreated)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public static bool Damage(int value)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public static void DoCombo(bool kill, int scoreAdd, int dmgRate)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public static int GetUnComboScore(int scoreAdd, int dmgRate)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public ConfigMapObjectData data { get { throw new System.NotImplementedException("Run issue"); } }

    public int itemId { get { throw new System.NotImplementedException("Run issue"); } }

    public ItemDef.SubTypes subType { get { throw new System.NotImplementedException("Run issue"); } }

    public int track { get { throw new System.NotImplementedException("Run issue"); } }

    public Transform cachedTr { get { throw new System.NotImplementedException("Run issue"); } }

    public BoxCollider boxCollider { get { throw new System.NotImplementedException("Run issue"); } }

    public void Init()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void Remove()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public bool IsAttract(int flags)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
