using UnityEngine;

/// <summary>
/// The behaviour of an obstacle item: started by the item's Init, told of its Remove, and its
/// animation updated each frame.
/// </summary>
public class ObstacleAi : MonoBehaviour
{
    protected Item m_item;

    protected Animator m_animator;

    protected virtual void Awake()
    {
        m_item = GetComponent<Item>();
        m_animator = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        UpdateAnim();
    }

    public void Init()
    {
        OnInit();
    }

    public void Remove()
    {
        OnRemove();
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnRemove()
    {
    }

    protected virtual void UpdateAnim()
    {
    }
}
