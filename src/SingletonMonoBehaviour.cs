using UnityEngine;

/// <summary>
/// A MonoBehaviour reachable through Instance once it has woken. A subclass with its own Awake must
/// override this one and call base.Awake().
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T ms_instance = null;

    public static T Instance
    {
        get { return ms_instance; }
    }

    protected virtual void Awake()
    {
        ms_instance = this as T;
    }
}
