/*
 * Turns the Horizontal and Vertical axes into a speed from 0 to 1 and a signed turn amount from -1
 * to 1. The stick is read relative to the camera's flattened heading, and the turn is the angle
 * from the character's forward to that world direction.
 */
using UnityEngine;

public class JoystickToEvents : MonoBehaviour
{
    public static void Do(Transform root, Transform camera, ref float speed, ref float direction)
    {
        Vector3 targetDirection = root.forward;

        var h = Input.GetAxis("Horizontal");
        var v = Input.GetAxis("Vertical");

        Vector3 characterDirection = new Vector3(h, 0, v);


        Vector3 cameraDirection = camera.forward;
        cameraDirection.y = 0.0f; // kill Y
        // Rotates stick space so that stick-up points where the camera faces on the ground plane.
        Quaternion referentialShift = Quaternion.FromToRotation(Vector3.forward, cameraDirection);

        // Convert joystick input in Worldspace coordinates
        Vector3 moveDirection = referentialShift * characterDirection;

        var stickInput = new Vector2(h, v);

        // update speed
        speed = Mathf.Clamp(stickInput.magnitude, 0.0f, 1f);

        if (speed > 0.01f)
        {
            Vector3 axis = Vector3.Cross(targetDirection, moveDirection);
            // The sign comes from the cross product's y; for example, forward (0,0,1) against
            // right (1,0,0) gives y = 1 and 90/180 = 0.5, a half right turn.
            float angle = Vector3.Angle(targetDirection, moveDirection) / 180.0f * (axis.y < 0 ? -1 : 1);

            direction = angle;

        }
        else
        {
            // Below the dead zone of 0.01, no turn is reported.
            direction = 0.0f;
        }

    }
}
