/*
 * Each frame rotates this object in local space to face away from target, skewed by the position
 * offset.
 */
using UnityEngine;

public class RearLookAt: MonoBehaviour
{
    public Transform target;

    public Vector3 position;

    void Update()
    {
        var relativePos = transform.localPosition - target.localPosition;
        var rotation = Quaternion.LookRotation(relativePos + position);
        transform.localRotation = rotation;
    }
}
