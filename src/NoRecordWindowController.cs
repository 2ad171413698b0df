/*
 * Shows this race's time beside the stored best. It parses the stored record, so the current track
 * must already have one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NoRecordWindowController : MonoBehaviour
{
    public Text CurrentRaceTime;
    public Text BestRaceTime;
    public void Show(TimeSpan elapsedTime)
    {
        this.gameObject.SetActive(true);
        CurrentRaceTime.text = elapsedTime.ToRaceTimeString();
        BestRaceTime.text = Assets.Scripts.PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack().ToRaceTimeString();
    }
}
