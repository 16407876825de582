using UnityEngine;

/// <summary>
/// A widget that slides out by offset (from where it stood at the first move) and back, over
/// duration seconds of unscaled time.
/// </summary>
public class MoveWidget : MonoBehaviour
{
    public Vector3 offset;
    public float duration = 0.3f;

    private bool m_hasInPos = false;
    private Vector3 m_inPos;
    private Vector3 m_from;
    private Vector3 m_to;
    private float m_elapsed = -1f;

    public void MoveOut()
    {
        Move(true);
    }

    public void MoveIn()
    {
        Move(false);
    }

    private void Move(bool toOut)
    {
        if (!m_hasInPos)
        {
            m_inPos = transform.localPosition;
            m_hasInPos = true;
        }
        m_from = transform.localPosition;
        m_to = toOut ? m_inPos + offset : m_inPos;
        m_elapsed = 0f;
        // An inactive widget gets no Update, so it is put in place at once.
        if (!gameObject.activeInHierarchy || duration <= 0f)
        {
            transform.localPosition = m_to;
            m_elapsed = -1f;
        }
    }

    void Update()
    {
        if (m_elapsed < 0f)
            return;
        m_elapsed += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(m_elapsed / duration);
        transform.localPosition = m_from + (m_to - m_from) * t;
        if (t >= 1f)
            m_elapsed = -1f;
    }
}
