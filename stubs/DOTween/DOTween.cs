// Stands in for DOTween (namespace DG.Tweening), written for this project from its callers.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A running tween; the project only starts tweens and keeps no handle.</summary>
    public class Tweener
    {
        internal Tweener()
        {
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>A straight move over duration seconds of game time; a new move on the same transform replaces the running one.</summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            foreach (LocalMoveRunner old in target.gameObject.GetComponents<LocalMoveRunner>())
                old.Stop();
            LocalMoveRunner runner = target.gameObject.AddComponent<LocalMoveRunner>();
            runner.from = target.localPosition;
            runner.to = endValue;
            runner.duration = duration;
            runner.live = true;
            return new Tweener();
        }
    }

    /// <summary>Drives one DOLocalMove each frame and removes itself at the end.</summary>
    internal class LocalMoveRunner : MonoBehaviour
    {
        internal Vector3 from;
        internal Vector3 to;
        internal float duration;
        /// <summary>False on a copy made by Instantiate, which has no move of its own.</summary>
        internal bool live;
        private float elapsed;

        internal void Stop()
        {
            enabled = false;
            Destroy(this);
        }

        void Update()
        {
            if (!live)
            {
                Stop();
                return;
            }
            elapsed += Time.deltaTime;
            float t = duration > 0f ? Mathf.Min(1f, elapsed / duration) : 1f;
            transform.localPosition = Vector3.Lerp(from, to, t);
            if (t >= 1f)
                Stop();
        }
    }
}
