using UnityEngine;

/// <summary>
/// Recycles its object to the ObjectPool once the delay (scaled seconds) has passed.
/// </summary>
public class AutoRecycle : MonoBehaviour
{
    private float m_left = -1f;

    public void RecycleDelay(float seconds)
    {
        m_left = seconds;
    }

    void Update()
    {
        if (m_left < 0f)
            return;
        m_left -= Time.deltaTime;
        if (m_left <= 0f)
        {
            m_left = -1f;
            ObjectPool.Recycle(gameObject);
        }
    }
}
