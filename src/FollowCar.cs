using UnityEngine;

public class FollowCar : MonoBehaviour
{
    public Transform Car;

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Car.position.x, 100, Car.position.z);
    }
}
