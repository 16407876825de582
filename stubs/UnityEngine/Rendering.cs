// Stand-in for the Unity engine, written for this project: cameras and the parts that only draw (nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;

        /// <summary>The first enabled camera of an active object tagged MainCamera, else the first such camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Component c in World.components)
                {
                    Camera cam = c as Camera;
                    if (cam == null || cam.destroyed || !cam.engineEnabled)
                    {
                        continue;
                    }
                    if (cam.gameObject.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                    if (first == null)
                    {
                        first = cam;
                    }
                }
                return first;
            }
        }

        /// <summary>An orthographic view of half-height 1 around the camera: (0.5, 0.5) is the camera's position.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 offset = new Vector3((position.x - 0.5f) * 2f * aspect, (position.y - 0.5f) * 2f, position.z);
            return transform.position + transform.rotation * offset;
        }
    }

    /// <summary>A legacy animation: nothing plays.</summary>
    public class Animation : Behaviour
    {
        public bool Play()
        {
            return true;
        }

        public void Stop()
        {
        }
    }

    /// <summary>Emits nothing.</summary>
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class Renderer : Component
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform rootBone;
    }
}
