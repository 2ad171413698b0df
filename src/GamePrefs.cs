/*
 * Thin wrapper over Unity PlayerPrefs in which every setter saves to disk immediately. It also has
 * helpers that split a DateTime or TimeSpan into separate int keys.
 */
using System;
using UnityEngine;

public static class GamePrefs
{
    public static string GetString(string key) => PlayerPrefs.GetString(key);
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public static int GetInt(string key) => PlayerPrefs.GetInt(key);
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Bools are stored as the ints 1 and 0. Any nonzero value reads true, and a missing key reads
    /// false.
    /// </summary>
    public static bool GetBool(string key) => Convert.ToBoolean(PlayerPrefs.GetInt(key));
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, Convert.ToInt32(value));
        PlayerPrefs.Save();
    }

    public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    public static void SaveTimeToPrefs(string key, System.DateTime time)
    {
        PlayerPrefs.SetInt(key + "_y", time.Year);
        PlayerPrefs.SetInt(key + "_mth", time.Month);
        PlayerPrefs.SetInt(key + "_d", time.Day);
        PlayerPrefs.SetInt(key + "_h", time.Hour);
        PlayerPrefs.SetInt(key + "_m", time.Minute);
        PlayerPrefs.SetInt(key + "_s", time.Second);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Needs a prior SaveTimeToPrefs under the same key. Missing parts read as 0, and DateTime
    /// rejects a year, month or day of 0.
    /// </summary>
    public static System.DateTime GetDateTimeFromPrefs(string key)
    {
        int year = PlayerPrefs.GetInt(key + "_y");
        int month = PlayerPrefs.GetInt(key + "_mth");
        int day = PlayerPrefs.GetInt(key + "_d");
        int hour = PlayerPrefs.GetInt(key + "_h");
        int minute = PlayerPrefs.GetInt(key + "_m");
        int second = PlayerPrefs.GetInt(key + "_s");

        return new System.DateTime(year, month, day, hour, minute, second);
    }

    /// <summary>
    /// Minutes are total minutes truncated, so 1 h 2 min 3.456 s stores 62, 3 and 456. Hours fold
    /// into minutes and sub-millisecond ticks are dropped. The _m and _s keys match those of
    /// SaveTimeToPrefs, so using both with one key overwrites values.
    /// </summary>
    public static void SaveTimeSpanToPrefs(string key, TimeSpan span)
    {
        PlayerPrefs.SetInt(key + "_m", (int)span.TotalMinutes);
        PlayerPrefs.SetInt(key + "_s", span.Seconds);
        PlayerPrefs.SetInt(key + "_ms", span.Milliseconds);
        PlayerPrefs.Save();
    }

    public static TimeSpan GetTimeSpanFromPrefs(string key)
    {
        var minutes = PlayerPrefs.GetInt(key + "_m");
        var seconds = PlayerPrefs.GetInt(key + "_s");
        var milliseconds = PlayerPrefs.GetInt(key + "_ms");
        // TimeSpan accepts minutes above 59, so 62 minutes rebuilds as 1 h 2 min.
        return new TimeSpan(0, 0, minutes, seconds, milliseconds);
    }

    public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
}
