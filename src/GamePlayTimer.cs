/*
 * Measures time since this component started, recomputed each frame from Time.time, so it stops
 * advancing while Time.timeScale is 0.
 */
using System;
using UnityEngine;

public class GamePlayTimer : MonoBehaviour
{
    private TimeSpan startTime;
    public TimeSpan ellapsedTime;
    private void Start()
    {
        startTime = TimeSpan.FromSeconds(Time.time);
    }

    void Update()
    {
        var currentTime = TimeSpan.FromSeconds(Time.time);
        ellapsedTime = currentTime - startTime;
    }

    public void RegisterPlayTime()
    {
    }
}
