/*
 * Drives race scenes through the GameTest helpers (OpenRace, FinishRace, Run with commands such as
 * "wait 1" or "CheckPoint0 OnTriggerEnter Motorbike") and checks scene objects, PlayerInfoPrefs,
 * Time and Application state. The ranking race test covers the countdown, the checkpoint order and
 * keeping the best time over several runs of one track. Other tests cover free play, car points,
 * the pause and rate menus, the scene each menu command loads, and how often interstitials appear.
 * Prefs written in an earlier race of the same test stay in place when OpenRace reloads, and the
 * best-time and car-point checks rely on that.
 */
using System.Linq;
using Assets.Scripts;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Bike power shows whether the race has released the bike: 0 during the countdown, 130 once it
    /// starts or straight away in free play.
    /// </summary>
    private static float BikePower => Get<BikeControl>("Motorbike").bikeSetting.bikePower;

    [Fact]
    public void RankingRaceCountsDownAndKeepsTheFasterTime()
    {
        // The asserts pin the layout for track 1: it shows Map2 rather than Map1 and puts the bike
        // at Start2.
        OpenRace(1, GameMode.RankingRace);
        Assert.Equal(Find("Start2").transform.position, Find("Motorbike").transform.position);
        Assert.True(Active("Map2") && !Active("Map1") && Active("Timer"));
        // Each one-second wait moves the countdown on one step, and the bike keeps zero power
        // through "3", "2" and "1".
        foreach (var count in new[] { "3", "2", "1" })
        {
            Run("wait 1");
            Assert.Equal(count, Text("CountDown"));
            Assert.Equal(0, BikePower);
        }
        // The fourth second shows START! and gives the bike its full power of 130.
        Run("wait 1");
        Assert.Equal("START!", Text("CountDown"));
        Assert.Equal(130, BikePower);
        // After these waits the countdown text is disabled and the running timer reads 00 minutes
        // 02 seconds.
        Run("wait 1", "wait 2.1");
        Assert.False(Get<Text>("CountDown").enabled);
        Assert.Equal(new[] { "00", "02" }, new[] { Text("Minutes"), Text("Seconds") });
        // A lap counts only when checkpoints 0, 1 and 2 are entered in order before Finish. On the
        // first finish there is no earlier best, so the time becomes the record.
        Run("CheckPoint0 OnTriggerEnter Motorbike", "CheckPoint1 OnTriggerEnter Motorbike", "CheckPoint2 OnTriggerEnter Motorbike", "Finish OnTriggerEnter Motorbike");
        var first = PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack().ToRaceTimeString();
        Assert.True(Active("NewRecordWindow"));
        Assert.StartsWith("00:02:", first);
        Assert.Equal(first, Text("NewRecordTime"));
        var timer = Get<TimerController>("Timer");
        // Both timer readings format the same after the finish, which shows the timer has stopped.
        Assert.Equal(timer.ellapsedTime.ToRaceTimeString(), timer.GetTime().ToRaceTimeString());

        // A slower 4-second run opens the no-record window and leaves the stored best unchanged.
        OpenRace(1, GameMode.RankingRace);
        FinishRace(4);
        Assert.True(Active("NoRecordWindow") && !Active("NewRecordWindow"));
        Assert.StartsWith("00:04:", Text("NoRecordRaceTime"));
        Assert.Equal(first, Text("NoRecordBestTime"));
        Assert.Equal(first, PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack().ToRaceTimeString());

        // A 1-second run beats the first time, so the first time is shown as the previous record
        // and the stored best is replaced.
        OpenRace(1, GameMode.RankingRace);
        FinishRace(1);
        Assert.StartsWith("00:01:", Text("NewRecordTime"));
        Assert.Equal(first, Text("PreviousRecordTime"));
        Assert.Equal(Text("NewRecordTime"), PlayerInfoPrefs.GetBestRaceTimeOnCurrentTrack().ToRaceTimeString());
    }

    [Fact]
    public void SkippedCheckPointWarnsAndTheFinishDoesNotCount()
    {
        OpenRace(0, GameMode.RankingRace);
        // The 5.1-second wait gets past the countdown. CheckPoint1 is entered by CarCollider
        // rather than the bike, so it counts as skipped when CheckPoint2 is reached.
        Run("wait 5.1", "CheckPoint0 OnTriggerEnter Motorbike", "CheckPoint1 OnTriggerEnter CarCollider", "CheckPoint2 OnTriggerEnter Motorbike");
        Assert.True(Active("CheckPointWarning") && Active("CheckPointInfo"));
        // The info message hides again within half a second.
        Run("wait 0.5");
        Assert.False(Active("CheckPointInfo"));
        // A finish after a skipped checkpoint records nothing: no record window opens and the
        // track is not marked as finished.
        Run("Finish OnTriggerEnter Motorbike");
        Assert.False(Active("NewRecordWindow"));
        Assert.False(PlayerInfoPrefs.WasCurrentTrackFinnished());
    }

    [Fact]
    public void FreePlayGivesPowerAtOnceAndUsesFreePlayLoadingImages()
    {
        OpenRace(0, GameMode.FreePlay);
        Assert.Equal(130, BikePower);
        Assert.False(Active("Timer"));
        // SendMessage calls LoadMenu by name. From free play the loading screen uses the free-play
        // sprite, and LoadRanks from a ranking race uses the ranking sprite.
        Find("GameController").SendMessage("LoadMenu");
        Assert.Equal("FreePlayLoading", Get<Image>("LoadingImage").sprite.name);

        OpenRace(3, GameMode.RankingRace, "SnowMap");
        Assert.True(Active("Map1"));
        Find("GameController").SendMessage("LoadRanks");
        Assert.Equal("RankingRaceLoading", Get<Image>("LoadingImage").sprite.name);
    }

    [Fact]
    public void CarPointIsCountedOnceAndStaysCollected()
    {
        OpenRace(0, GameMode.FreePlay);
        // A car point ignores the bike's trigger and counts only when CarCollider enters it.
        Run("CarPoint1 OnTriggerEnter Motorbike");
        Assert.Equal(0, PlayerInfoPrefs.CarPointsCollected);
        Run("CarPoint1 OnTriggerEnter CarCollider");
        Assert.Equal(1, PlayerInfoPrefs.CarPointsCollected);
        var audio = Get<AudioSource>("AudioController");
        Assert.True(audio.isPlaying && audio.clip.name == "CarPointCollected" && audio.ignoreListenerVolume);
        // The collected point is destroyed, not just hidden.
        Assert.DoesNotContain(Engine.Objects, g => g.name == "CarPoint1");

        // After reloading, CarPoint1 stays inactive while the uncollected CarPoint2 is active, so
        // collection persists across races.
        OpenRace(0, GameMode.FreePlay);
        Assert.False(Active("CarPoint1"));
        Assert.True(Active("CarPoint2"));
    }

    [Fact]
    public void PauseAndRateMenusOpenAndClose()
    {
        OpenRace(0, GameMode.RankingRace);
        // Showing either menu pauses the game by setting timeScale to 0.
        Run("PauseMenu ShowMenu");
        Assert.True(Active("MenuCanvas") && GameMenuController.isPaused);
        Assert.Equal(0, Time.timeScale);
        Run("PauseMenu CloseMenu");
        Assert.Equal(1, Time.timeScale);
        // Opening the in-game menu hides its own object, and closing it shows that object again
        // while hiding the menu canvas.
        Run("InGameMenu ShowMenu");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Active("InGameMenu"));
        Run("InGameMenu CloseMenu");
        Assert.True(Active("InGameMenu") && !Active("MenuCanvas"));
        // The rate window with the thanks text replaces the stars and the menu canvas, and
        // CloseRate returns to the menu canvas.
        Run("PauseMenu ShowRateWindow", "PauseMenu ShowText ThanksText");
        Assert.True(Active("RateCanvas") && Active("ThanksText") && !Active("RateStars") && !Active("MenuCanvas"));
        Run("InGameMenu CloseRate");
        Assert.True(Active("MenuCanvas") && !Active("RateCanvas"));
        // Application.lastOpenedURL holds the target of the last OpenURL call.
        Run("PauseMenu LoadMoreGamesPage");
        Assert.Equal("https://example.com/more-games", Application.lastOpenedURL);
        Run("InGameMenu LoadPrivacyPolicy");
        Assert.Equal(Scenes.PrivacyPolicyUrl, Application.lastOpenedURL);
        Run("GameController ShowExitWindow");
        Assert.True(Active("ExitWindow"));
    }

    /// <summary>
    /// Every command runs while the pause menu is open, so each case also checks that loading a
    /// scene puts timeScale back to 1. The cases pin that Reload goes to different scenes from
    /// PauseMenu and from InGameMenu.
    /// </summary>
    [Theory]
    [InlineData("PauseMenu GoToMainMenu", "Menu")]
    [InlineData("PauseMenu Reload", "SnowMap")]
    [InlineData("PauseMenu Play", "Start")]
    [InlineData("InGameMenu Reload", "Menu")]
    [InlineData("InGameMenu Play", "Start")]
    [InlineData("GameController LoadMenu", "Menu")]
    [InlineData("GameController RestartGame", "Game")]
    [InlineData("GameController RestartGameInWindow", "SnowMap")]
    public void InRaceMenusLoadTheSceneTheyName(string command, string scene)
    {
        OpenRace(3, GameMode.RankingRace, "SnowMap");
        Run("PauseMenu ShowMenu", command);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void InterstitialShowsOnEverySecondRaceLoad()
    {
        Launch();
        // Accepting the policy after the 2.1-second wait sets up the Adverts object before any
        // race loads.
        Run("wait 2.1", "Policy IAgreeButtonClicked");
        var adverts = Get<AdvertsPlugin>("Adverts");
        PlayerInfoPrefs.ChosenTrack = 3;
        Assert.True(adverts.isInterstitialReady());
        var shown = new int[4];
        // The loop alternates between the Game and SnowMap scenes and counts the "Interstitial
        // shown" lines in the log so far. The expected totals 0, 1, 1, 2 mean an ad appears on the
        // second and fourth loads.
        for (var i = 0; i < 4; i++)
        {
            Application.LoadLevel(i % 2 == 0 ? "Game" : "SnowMap");
            Run("wait 0.1");
            shown[i] = Engine.Log.Count(line => line.StartsWith("Interstitial shown"));
        }
        Assert.Equal(new[] { 0, 1, 1, 2 }, shown);
        Assert.True(adverts.isInterstitialReady());
        // A "No fill" failure still leaves an interstitial reported as ready.
        adverts.HandleInterstitialFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "No fill" });
        Assert.True(adverts.isInterstitialReady());
    }
}
