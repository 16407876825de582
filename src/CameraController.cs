/*
 * Each frame, places the camera at the runner's position plus offset, jittered on x and y by up to
 * shake either way.
 */
using UnityEngine;

/// <summary>
/// Keeps offset from the runner, shaken by shake.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController Instance;

    public Vector3 offset = new Vector3(0, 4, -7);

    public float shake;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// LateUpdate runs after every Update of the frame.
    /// </summary>
    void LateUpdate()
    {
        Vector3 pos = Player.Instance.cachedTr.position + offset;
        // With shake 0, Random.Range(0, 0) gives 0, so the camera sits exactly at the offset.
        pos.x += Random.Range(-shake, shake);
        pos.y += Random.Range(-shake, shake);
        transform.position = pos;
    }

    /// <summary>
    /// Both state calls only log.
    /// </summary>
    public void PushState(string state)
    {
        Logger.Debug("Camera state {0} on", state);
    }

    public void PopState(string state)
    {
        Logger.Debug("Camera state {0} off", state);
    }
}
