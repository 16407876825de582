// Stands in for Unity's Java bridge (AndroidJavaClass / AndroidJavaObject), written from the game's calls: only the phone's activity is reachable.
using System;

namespace UnityEngine
{
    /// <summary>A Java object; the only one the game reaches is the activity, whose calls go to Android.PhoneActivity.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_className;
        internal readonly bool m_isActivity;

        internal AndroidJavaObject(string className, bool isActivity)
        {
            m_className = className;
            m_isActivity = isActivity;
        }

        public void Call(string methodName, params object[] args)
        {
            if (Reach(methodName)) Android.PhoneActivity.Current.Call(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Reach(methodName) ? Android.PhoneActivity.Current.Call<T>(methodName, args) : default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (Reach(methodName)) Android.PhoneActivity.Current.Call(methodName, args);
        }

        bool Reach(string methodName)
        {
            if (m_isActivity) return true;
            Debug.LogError("AndroidJavaObject " + m_className + ": no Java method " + methodName);
            return false;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A Java class; UnityPlayer's static field currentActivity is the phone's activity.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (m_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity", true);
            }
            Debug.LogError("AndroidJavaClass " + m_className + ": no static field " + fieldName + " of " + typeof(T).Name);
            return default(T);
        }
    }
}
