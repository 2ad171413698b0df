/*
 * A trigger that reports its number and final flag to CheckPointsController when a collider tagged
 * Player enters it.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public bool FinalCheckPoint;
    public CheckPointsController CheckPointsController;
    public int number;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            CheckPointsController.RegisterCheckPoint(FinalCheckPoint,number);
        }
    }
}
