using UnityEngine;

/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class Player : MonoBehaviour
{
    public class PlayerInfo
    {
        public int def;
    }

    public static Player Instance { get { throw new System.NotImplementedException("Run issue"); } }

    public Transform cachedTr { get { throw new System.NotImplementedException("Run issue"); } }

    public Transform CenterPoint { get { throw new System.NotImplementedException("Run issue"); } }

    public Transform HeadPoint { get { throw new System.NotImplementedException("Run issue"); } }

    public Bounds bounds { get { throw new System.NotImplementedException("Run issue"); } }

    public PlayerInfo playerInfo { get { throw new System.NotImplementedException("Run issue"); } }

    public int baseId { get { throw new System.NotImplementedException("Run issue"); } }

    public int curTrack { get { throw new System.NotImplementedException("Run issue"); } }

    public bool isAttack { get { throw new System.NotImplementedException("Run issue"); } }

    public bool isKing { get { throw new System.NotImplementedException("Run issue"); } }

    public bool hasShield { get { throw new System.NotImplementedException("Run issue"); } }

    public float speedRatio1 { get { throw new System.NotImplementedException("Run issue"); } set { throw new System.NotImplementedException("Run issue"); } }

    public float speedRatio2 { get { throw new System.NotImplementedException("Run issue"); } set { throw new System.NotImplementedException("Run issue"); } }

    public void AddBuff(int buffId)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void AddBuff(Buff.Types type, int level)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void AddLateBuff(int buffId)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public bool HasBuffs(Buff.Types type)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void AddShield(int num)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void SetTransparent(float alpha)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void SetScale(float scale)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void PlayAnim(string stateName)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
