/*
 * Describes one selectable car and shows or hides its GameObject. A car stays locked until the
 * player's collected car points reach carPointToUnlock.
 */
using Assets.Scripts;
using UnityEngine;

public class CarMenuInfo : MonoBehaviour
{
    public enum CarType
    {
        F1_1,
        F1_2,
        F1_3,
        F1_4,
        F1_5,
    }

    public CameraController cameraController;

    public int carPointToUnlock;

    public Sprite CarImage;

    public GameObject Collider;

    public CarType carType;

    public bool isLocked()
    {
        // Example: with carPointToUnlock 10, 9 points is locked and 10 is unlocked.
        return PlayerInfoPrefs.CarPointsCollected < carPointToUnlock;  
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Disactivate()
    {
        gameObject.SetActive(false);
    }
}
