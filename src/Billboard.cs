/*
 * Keeps an object turned to match a camera every frame. It uses the assigned camera, or the main
 * camera when none is set, and skips the frame if neither exists.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public Camera camera;
    private Quaternion direction = new Quaternion();
    // Use this for initialization
    void Start()
    {
        // Saves the starting local rotation as a fixed offset, applied after the camera's rotation
        // each frame.
        direction.x = transform.localRotation.x;
        direction.y = transform.localRotation.y;
        direction.z = transform.localRotation.z;
        direction.w = transform.localRotation.w;
    }

    // Update is called once per frame
    void Update()
    {
        Camera c = null;
        if (camera != null)
        {
            c = camera;
        }
        else
        {
            c = Camera.main;
            if (!c)
            {
                return;
            }
        }

        // The camera rotation comes first, so the object copies the camera's orientation and then
        // adds its own starting rotation on top.
        transform.rotation = c.transform.rotation * direction;
    }
}
