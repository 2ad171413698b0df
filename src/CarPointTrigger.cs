/*
 * A pickup that awards one car point when an object tagged "Car" enters it and records the point
 * as collected. If it was collected in an earlier session, it is hidden on load.
 */
using Assets.Scripts;
using UnityEngine;

public class CarPointTrigger : MonoBehaviour
{
    [SerializeField]
    private int _carPointNumber;

    private void Start()
    {
        if (PlayerInfoPrefs.GetWasCarPartCollected(_carPointNumber))
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car")
        {
            RegisterEvent();                    
            Game.AudioController.PlayCarPointCollectedSound();
        }           
    }

    public void RegisterEvent()
    {
        Game.GameController.AddCarPoint();
        PlayerInfoPrefs.SetWasPartCollected(_carPointNumber, true);
        // Destroy takes effect after the current frame, so the sound call that follows
        // RegisterEvent still runs.
        Destroy(gameObject);
    } 
}
