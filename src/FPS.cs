/*
 * Shows frame time and frame rate on a label, recalculated about once a second from real time. It
 * disables itself if no label is assigned.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
	public static FPS Instance;
    public UILabel InfoLabel;
    private float _lastInterval;
    private int _frames = 0;
    private float _updateInterval = 1f;

    public void Show(bool show)
    {
        this.InfoLabel.enabled = show;
        this.enabled = show;
    }

    void Start()
    {
        if (this.InfoLabel == null)
        {
            this.enabled = false;
        }
        else
        {
            _lastInterval = Time.realtimeSinceStartup;
            _frames = 0;
        }
    }

    void Update()
    {
        // Counts every frame, but the label changes only after more than _updateInterval seconds
        // pass.
        ++_frames;

        float time = Time.realtimeSinceStartup;

        if (time > _lastInterval + _updateInterval)
        {
            // Example: 61 frames over 1.02 seconds give about 59.8 FPS and 16.7 ms. Mathf.Max
            // keeps the division away from zero.
            float fps = _frames / (time - _lastInterval);
            float ms = 1000.0f / Mathf.Max(fps, 0.00001f);

            InfoLabel.text = string.Format("{0:f1}ms {1:f2}FPS", ms, fps);
            _frames = 0;
            _lastInterval = time;
        }
    }
}
