/*
 * Runs the pre-race countdown and then the race clock. Start schedules CountDown every second,
 * beginning after one second. The countdown shows 3, 2, 1, then START! while calling RaceStarted,
 * and one second later it hides the text and starts timing. Update then shows the time since that
 * moment, measured with Time.time. GetTime returns the last shown minutes, seconds and
 * milliseconds.
 */
using System;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{        
    public Text StartCountDownText;    
    public Text MinutesOnScreen;    
    public Text SecondsOnScreen;    
    public Text MiliSecondsOnScreen;    
    public GameObject TimeOnScreen;

    private TimeSpan _currentRaceTime;

    private float _raceTimeMinutes;
    private float _raceTimeSeconds;
    private float _raceTimeMiliseconds;

    private TimeSpan startTime;
    public TimeSpan ellapsedTime;

    public bool CountingRaceTime = false;

    private int _countDownNumber = 3;

    // Use this for initialization
    void Start()
    {
        InvokeRepeating("CountDown", 1, 1);
    }

    // Update is called once per frame
    void Update()
    {        
        if (CountingRaceTime)
        {
            var now = TimeSpan.FromSeconds(Time.time);

            ellapsedTime = now - startTime;
            _raceTimeMinutes = ellapsedTime.Minutes;
            _raceTimeSeconds = ellapsedTime.Seconds;
            _raceTimeMiliseconds = ellapsedTime.Milliseconds;

            DisplayTime(ellapsedTime);
        }
    }

    public void CountDown()
    {
        StartCountDownText.text = _countDownNumber.ToString();
        _countDownNumber--;

        // On the fourth call the number reaches -1 and START! replaces the 0 written just above.
        // The fifth call reaches -2 and stops the repeat, so START! shows at 4 s and the clock
        // starts at 5 s.
        if (_countDownNumber == -1)
        {
            StartCountDownText.text = "START!";
            Game.GameController.RaceStarted();
        }

        if (_countDownNumber == -2)
        {
            StartCountDownText.enabled = false;
            StartCountingRaceTime();
            CancelInvoke("CountDown");
        }
    }

    public TimeSpan GetTime()
    {
        // Built from the 0 to 59 minute component, so any hours in ellapsedTime are not carried
        // over. The values come from the last Update.
        _currentRaceTime = new TimeSpan(0, 0, (int) _raceTimeMinutes, (int) _raceTimeSeconds, (int) _raceTimeMiliseconds);
        return _currentRaceTime;
    }

    private void StartCountingRaceTime()
    {   
        startTime = TimeSpan.FromSeconds(Time.time);

        TimeOnScreen.SetActive(true);
        CountingRaceTime = true;
    }

    private void DisplayTime(TimeSpan time)
    {
        MinutesOnScreen.text = time.Minutes.ToString("D2");
        SecondsOnScreen.text = time.Seconds.ToString("D2");
        MiliSecondsOnScreen.text = time.Milliseconds.ToString("D3");
    }
}
