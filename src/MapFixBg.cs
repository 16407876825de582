/*
 * Keeps target moving vertically with this object at a fixed offset, while pinning target's x and
 * z to their starting values. Awake records the offset and Update reapplies it every frame.
 */
using UnityEngine;

public class MapFixBg : MonoBehaviour {
    public Transform target;
    private float myposY;
    private float targetposY;
    private float DistanceY;
    private float targetposX;
    private float targetposZ;
    void Awake() {
        myposY = transform.localPosition.y;
        targetposY = target.localPosition.y;
        DistanceY = myposY - targetposY;
        targetposX = target.localPosition.x;
        targetposZ = target.localPosition.z;
    }
    void Update() {
        target.localPosition = new Vector3(targetposX, (transform.localPosition.y - DistanceY), targetposZ);
    }
}
