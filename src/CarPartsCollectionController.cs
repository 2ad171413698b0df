/*
 * Copies the stored car point count into a public field at start and again every frame.
 */
using Assets.Scripts;
using UnityEngine;

public class CarPartsCollectionController : MonoBehaviour
{
    public int carPointsCollected;

    void Start()
    {
        carPointsCollected = PlayerInfoPrefs.CarPointsCollected;
    }

	void Update ()
	{
	    carPointsCollected = PlayerInfoPrefs.CarPointsCollected;
	}
}
