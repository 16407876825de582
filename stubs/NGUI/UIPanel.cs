// Stands in for NGUI's UIPanel, UIScrollView and UIGrid, written for this project from their callers.
using UnityEngine;

/// <summary>Groups the widgets under it: draw order (depth), alpha and the clip region.</summary>
public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
    /// <summary>Clip rectangle: center x, center y, width, height.</summary>
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
}

/// <summary>No dragging is simulated: the view is always at its start.</summary>
public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}

/// <summary>Lays out its active children when enabled, then disables itself, so that enabled = true lays out again.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    /// <summary>Cells per row (Horizontal) or per column (Vertical); 0 is one line.</summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    void OnEnable()
    {
        Reposition();
    }

    void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>Cell i of the active children goes right (x) and down (-y) from the grid's origin.</summary>
    public void Reposition()
    {
        int i = 0;
        for (int c = 0; c < transform.childCount; ++c)
        {
            Transform t = transform.GetChild(c);
            if (!t.gameObject.activeSelf)
                continue;
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            int x = arrangement == Arrangement.Horizontal ? along : across;
            int y = arrangement == Arrangement.Horizontal ? across : along;
            t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, t.localPosition.z);
            ++i;
        }
    }
}
