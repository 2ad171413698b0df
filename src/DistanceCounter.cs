using UnityEngine;

public class DistanceCounter : MonoBehaviour
{
    public float distance;

    // Update is called once per frame
    void Update()
    {
    }
}
