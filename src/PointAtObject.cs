using UnityEngine;

public class PointAtObject : MonoBehaviour
{
    public Transform target, CarPossition;

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target.transform.position);
        transform.position = CarPossition.position + Vector3.up * 3;
    }
}
