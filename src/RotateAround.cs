using UnityEngine;

public class RotateAround : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up, Time.deltaTime * 90);
    }
}
