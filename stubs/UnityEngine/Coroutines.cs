// Stand-in for the Unity engine, written for this project: coroutines and what they wait for.
using System.Collections;

namespace UnityEngine
{
    /// <summary>A coroutine may yield null (next frame), WaitForSeconds (scaled time) or WaitForEndOfFrame.</summary>
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal double waitUntil;
        internal bool endOfFrame;
        internal int frame;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
