/*
 * Spins its object about its local back axis, 90 degrees per second.
 */
using UnityEngine;

public class LoadingImageController : MonoBehaviour
{
    private void Update()
    {
        transform.Rotate(Vector3.back, Time.deltaTime * 90f);
    }
}
