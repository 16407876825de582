using UnityEngine;

/// <summary>
/// Runs coroutines for objects that are not MonoBehaviours, on an object made on first use that
/// survives scene loads.
/// </summary>
public class CoroutineProvider : MonoBehaviour
{
    private static CoroutineProvider ms_instance = null;

    public static CoroutineProvider Instance
    {
        get
        {
            if (ms_instance == null)
            {
                GameObject go = new GameObject("CoroutineProvider");
                DontDestroyOnLoad(go);
                ms_instance = go.AddComponent<CoroutineProvider>();
            }
            return ms_instance;
        }
    }
}
