/*
 * Formats minutes, seconds and milliseconds only, so 62 min 3.045 s gives "02:03:045" and hours
 * are dropped.
 */
using System;
using UnityEngine;

public static class TelladorExtensions
{
    public static string ToRaceTimeString(this TimeSpan timeSpan)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D3}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
    }

}
