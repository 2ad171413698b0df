/*
 * Tracks which quest parts of one car type are done and, once every part is, saves per-part flags,
 * raises OnCarCollectionCompleted and stores IsCompleted so completion is handled once. Progress
 * lives in PlayerPrefs under keys built from the carType name, so each car type keeps its own
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CarCollectionInfo : MonoBehaviour
{
    public CarMenuInfo.CarType carType;
    public int TotalPartsToCompleteQuest;
    public List<bool> ArePartsCompletedList;

    public delegate void CarCollectionCompletedDelegate(CarCollectionInfo carCollectionInfo);

    public event CarCollectionCompletedDelegate OnCarCollectionCompleted;

    private bool AreAllPartsCompleted
    {
        get
        {
            // The stored flag is checked first, e.g. key "F1_1all complted" for F1_1. Otherwise
            // the in-memory list decides, and All returns true for an empty list.
            bool areAllPartsCompleted = Convert.ToBoolean(PlayerPrefs.GetInt(carType + "all complted"));

            if (areAllPartsCompleted)
                return true;

            if (ArePartsCompletedList.All(questPart => questPart == true))
            {
                return true;
            }

            return false;        
        }

        set
        {
            GamePrefs.SetInt(carType + "all complted", Convert.ToInt32(value));
        }
    }

    public bool IsCompleted
    {
        // Reads "<carType>isCompleted", e.g. "F1_2isCompleted". A missing key reads as 0, so it
        // counts as false.
        get { return Convert.ToBoolean(PlayerPrefs.GetInt(carType + "isCompleted")); }
        set
        {
            GamePrefs.SetInt(carType + "isCompleted", Convert.ToInt32(value));
        } 
    }

    // Use this for initialization
    void Start()
    {
        if (AreAllPartsCompleted)
        {
            enabled = false;
        }
    }

    public void RegisterQuestPartCompleted(int part)
    {
        // Only a part not yet set is flipped, but a repeated call still reaches the completion
        // check below. part must be a valid index into the list.
        if (!ArePartsCompletedList[part])
        {
            ArePartsCompletedList[part] = true;

            string carPartName = string.Empty;
            switch (ArePartsCompletedList.Count(x => x))
            {                
                case 1:
                    carPartName = "FIRST";
                    break;
                case 2:
                    carPartName = "SECOND";
                    break;
                case 3:
                    carPartName = "THIRD";
                    break;
            }
        }

        // IsCompleted guards this block, so the saves and the event happen once per car type, even
        // across sessions.
        if (AreAllPartsCompleted && IsCompleted == false)
        {
            for (int i = 0; i < ArePartsCompletedList.Count; i++)
            {
                SaveThatPartWasCompletedToPrefs(i);
            }

            OnCarCollectionCompleted(this);
            IsCompleted = true;
        }
    }

    private void SaveThatPartWasCompletedToPrefs(int part)
    {
        // The key is the car type name with the index appended, e.g. F1_3 part 0 gives "F1_30".
        GamePrefs.SetInt(carType.ToString() + part, 1);
    }
}
