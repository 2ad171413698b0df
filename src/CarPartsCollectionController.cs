using Assets.Scripts;
using UnityEngine;

public class CarPartsCollectionController : MonoBehaviour
{
    public int carPointsCollected;

    void Start()
    {
        PlayerInfoPrefs.CarPointsCollected = 0;
    }

	void Update ()
	{
	    carPointsCollected = PlayerInfoPrefs.CarPointsCollected;
	}
}
