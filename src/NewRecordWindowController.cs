/*
 * Shows the new race time and, when the current track already has a record, that stored record as
 * the previous one. Otherwise the previous-time label keeps its existing text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewRecordWindowController : WindowController
{
    public Text NewRecordTime;
    public Text PrevoisRecordTime;
    public void Show(TimeSpan elapsedTime)
    {
        this.gameObject.SetActive(true);
        NewRecordTime.text = elapsedTime.ToRaceTimeString();
        if (Assets.Scripts.PlayerInfoPrefs.WasCurrentTrackFinnished())
        {
            PrevoisRecordTime.text = Assets.Scripts.PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack().ToRaceTimeString();
        }
    }
}
