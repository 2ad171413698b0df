/*
 * Eases this transform toward a target each frame, optionally also easing y-driven scale and z
 * rotation, with each step proportional to the remaining gap.
 */
using UnityEngine;

public class SmoothMovement : MonoBehaviour
{
    public float Speed = 1.0f;

    public Transform target;

    public float scaleSpeed = 5.0f;

    public float rotateSpeed = 1.0f;

    public bool scale = false;

    public bool rotate = false;

    void Update()
    {
        //if far away from our target position -> exec step
        if ((target.position - transform.position).sqrMagnitude > 1.0f)
        {
            // The step grows with distance: Speed 1, a 0.02 s frame and a target 10 units away
            // move 1 × 0.02 × 30 × 1 = 0.6 units. Within 1 unit the transform snaps to the target.
            transform.position = Vector3.MoveTowards(transform.position, target.position,
                Speed * Time.deltaTime * 30 * ((target.position - transform.position).magnitude / 10));
        }
        else
        {
            transform.position = target.position;
        }
        //exc scale up
        if (scale)
        {
            // Only x and y change and only y is compared, so z scale is left as it is.
            float s = scaleSpeed * Mathf.Abs(transform.localScale.y - target.localScale.y) * Time.deltaTime;
            if (transform.localScale.y < target.localScale.y)
            {
                transform.localScale += new Vector3(s, s, 0);
            }
            if (transform.localScale.y > target.localScale.y)
            {
                transform.localScale -= new Vector3(s, s, 0);
            }
        }
        //exec rotate
        if (rotate)
        {
            // DeltaAngle gives the signed shortest difference, between -180 and 180, so the turn
            // takes the shorter way.
            float angle = Mathf.DeltaAngle(transform.eulerAngles.z, target.eulerAngles.z);
            float r = rotateSpeed * Mathf.Abs(angle) * Time.deltaTime;
            if (angle > 0)
            {
                transform.Rotate(new Vector3(0, 0, r));
            }
            if (angle < 0)
            {
                transform.Rotate(new Vector3(0, 0, -r));
            }
        }
    }
}
