/*
 * Checks the menu scenes through the host. A command either names an object and a method to call,
 * sets a control's value, or advances game time with wait. The tests then read the saved prefs,
 * which objects are active, the text labels and the targets of the sliding panels. OpenMenu skips
 * the consent step, and calling it again acts as a new launch that reads back what was saved.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchAsksForConsentAndLaterLaunchesGoToTheMenu()
    {
        // Without saved consent, the policy window is still hidden after 1.5 seconds and is shown
        // by 2.1 seconds.
        Launch();
        Run("wait 1.5");
        Assert.False(Active("PolicyWindow"));
        Run("wait 0.6", "Policy OpenPrivacyPolicy");
        Assert.True(Active("PolicyWindow"));
        Assert.Equal(Scenes.PrivacyPolicyUrl, Application.lastOpenedURL);

        // Agreeing activates the advert objects and the loader at once; 0.1 seconds later the Menu
        // scene is loaded and the advert objects are still active.
        Find("Policy").SendMessage("IAgreeButtonClicked");
        Assert.True(Active("Adverts") && Active("UnityAds") && Active("Loading"));
        Run("wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Active("Adverts") && Active("UnityAds"));

        // The consent is kept in the prefs file, so the next launch goes straight to the menu.
        Launch();
        Run("wait 2.1");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TrackChoiceFollowsTheArrowsAndStopsAtTheEnds()
    {
        OpenMenu();
        // Going back from the first track leaves Track01, and the fourth NextTrack shows that
        // Track04 is the last one.
        Run("TrackWindow PreviusTrack");
        Assert.Equal("Track01", PlayerInfoPrefs.CurrentTrack);
        Run("TrackWindow NextTrack", "TrackWindow NextTrack", "TrackWindow NextTrack", "TrackWindow NextTrack");
        Assert.Equal("Track04", PlayerInfoPrefs.CurrentTrack);
        Assert.Equal(new[] { "Track04", "Snow", "2.8 km" }, new[] { Text("TrackType"), Text("TrackName"), Text("TrackDistance") });
        Assert.Equal(new[] { "Track04", "Snow", "2.8 km" }, new[] { Text("RanksTrackType"), Text("RanksTrackName"), Text("RanksTrackDistance") });
        Assert.True(Active("Track04") && !Active("Track03"));
        // Going back from Track04 to Track03 gives ChosenTrack 2, so the chosen track is a
        // zero-based index.
        Run("TrackWindow PreviusTrack", "TrackWindow PlayButtonClicked");
        Assert.Equal(2, PlayerInfoPrefs.ChosenTrack);
        Assert.True(Shown("NamePanel") && !Shown("TrackTop"));
    }

    [Fact]
    public void BuyPopUpsOpenForTheShownTrackAndClose()
    {
        OpenMenu();
        // No buy pop-up opens for the first track; two steps forward reach Track03, whose pop-up
        // opens along with the no-ads one.
        Run("TrackWindow ShowBuyTrackPopUp");
        Assert.False(Active("BuyTrack02PopUp"));
        Run("TrackWindow NextTrack", "TrackWindow NextTrack", "TrackWindow ShowBuyTrackPopUp", "TrackWindow ShowBuyNoAdsPopUp");
        Assert.True(Active("BuyTrack03PopUp") && Active("BuyNoAdsPopUp") && !Active("BuyTrack02PopUp"));
        Run("TrackWindow ClosePopUp");
        Assert.False(Active("BuyTrack03PopUp") || Active("BuyNoAdsPopUp"));
    }

    [Fact]
    public void GameModeWindowShowsAfterASecondAndLeadsToTrackChoice()
    {
        OpenMenu();
        // The game mode panels are not shown at 0.5 seconds but are shown by 1.1 seconds.
        Run("wait 0.5");
        Assert.False(Shown("GameModeTop"));
        Run("wait 0.6");
        Assert.True(Shown("GameModeTop") && Shown("GameModeBottom"));
        Run("GameModeWindow RankingRaceButtonClicked");
        Assert.False(Shown("GameModeTop"));
        Assert.True(Shown("TrackTop"));
    }

    [Fact]
    public void ProfileStoresGyroSteeringAndOpensThePolicy()
    {
        OpenMenu();
        // The gyro toggle is written to prefs at once and read back into the toggle after the next
        // launch.
        Run("RankingWindow ShowPlayerProfilePanel", "set GyroToggle true", "ProfilePanel LoadPrivacyPolicyLink");
        Assert.True(Shown("ProfilePanel") && !Shown("RankingTop"));
        Assert.True(PlayerInfoPrefs.GyroScopeSteeringIsOn);
        Assert.Equal(Scenes.PrivacyPolicyUrl, Application.lastOpenedURL);
        OpenMenu();
        Assert.True(Get<Toggle>("GyroToggle").isOn);
    }

    [Fact]
    public void UnlockedCarIsChosenAndLockedCarShowsPointsNeeded()
    {
        OpenMenu();
        // Stepping to the locked second car shows it with 0/3 points, but CurrentCar stays F1_1
        // until enough points are held.
        Run("MenuController ShowSelectCarWindow", "CarWindow NextCar");
        Assert.True(Shown("CarTop") && Shown("CarLockedPanel"));
        Assert.Equal("0/3", Text("CarPoints"));
        Assert.Equal("F1_1", PlayerInfoPrefs.CurrentCar);
        Assert.True(Active("F1_2") && !Active("F1_1"));

        PlayerInfoPrefs.CarPointsCollected = 3;
        Run("CarWindow PreviusCar", "CarWindow PreviusCar", "CarWindow NextCar");
        Assert.Equal("F1_2", PlayerInfoPrefs.CurrentCar);
        Assert.False(Shown("CarLockedPanel"));
    }

    [Fact]
    public void RewardedVideoEarnsCarPointsAndUnlocksTheNextCar()
    {
        // Starting from 1 point, each rewarded video adds one. The second video reaches 3, the
        // amount shown for F1_2, which opens the new car panel and selects that car. At 15 points
        // a further video leaves the count unchanged.
        PlayerInfoPrefs.CarPointsCollected = 1;
        OpenMenu();
        Run("MenuController ShowSelectCarWindow", "CarWindow NextCar", "CarWindow ShowGetCarPointsPanel");
        Assert.True(Shown("GetCarPointsPanel") && !Shown("CarLockedPanel"));
        Run("WatchVideoButton ShowRewardedVideo");
        Assert.Equal(2, PlayerInfoPrefs.CarPointsCollected);
        Assert.True(Shown("EarnedPointPanel") && Shown("CarLockedPanel") && !Shown("NewCarPanel"));
        Run("wait 2");
        Assert.False(Shown("EarnedPointPanel"));

        Run("WatchVideoButton ShowRewardedVideo");
        Assert.True(Shown("NewCarPanel"));
        Assert.Equal("F1_2Image", Get<Image>("NewCarImage").sprite.name);
        Assert.Equal("F1_2", PlayerInfoPrefs.CurrentCar);

        PlayerInfoPrefs.CarPointsCollected = 15;
        Run("WatchVideoButton ShowRewardedVideo");
        Assert.Equal(15, PlayerInfoPrefs.CarPointsCollected);
    }

    [Fact]
    public void RankingRaceStartsFromTheRankingsWindowOnTheChosenTrack()
    {
        OpenMenu();
        // The loading window and its image come up at once, but the Game scene only loads between
        // 1.8 and 2.1 seconds, with the first track's map active.
        Run("TrackWindow PlayButtonClicked", "set NameInput Bob", "NamePanel SaveNameClicked", "RankingWindow PlayButtonClicked");
        Assert.True(Active("LoadingWindow"));
        Assert.Equal("Track01Loading", Get<Image>("LoadingWindowImage").sprite.name);
        Assert.Equal("RankingRace", PlayerInfoPrefs.GameMode);
        Run("wait 1.8");
        Assert.Equal("Menu", Application.loadedLevelName);
        Run("wait 0.3");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Active("Map1") && !Active("Map2"));

        OpenMenu();
        // Three NextTrack steps reach Track04, which loads the SnowMap scene instead of Game.
        Run("TrackWindow NextTrack", "TrackWindow NextTrack", "TrackWindow NextTrack", "TrackWindow PlayButtonClicked");
        Run("RankingWindow PlayButtonClicked", "wait 2");
        Assert.Equal("SnowMap", Application.loadedLevelName);
    }

    [Fact]
    public void FreePlayStartsFromTheCarWindow()
    {
        OpenMenu();
        Run("MenuController ShowSelectCarWindow", "CarWindow FreePlayButtonClicked");
        Assert.Equal("FreePlay", PlayerInfoPrefs.GameMode);
        Assert.True(Active("FreePlayLoadingWindow"));
        Run("wait 2");
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void SoundVolumeFollowsTheSliderAndIsKept()
    {
        OpenMenu();
        // Volume starts at 0.5 and follows the slider; after a relaunch, both the slider and the
        // listener are at 0.8 again.
        Assert.Equal(0.5f, AudioListener.volume);
        Run("set SoundSlider 0.8");
        Assert.Equal(0.8f, AudioListener.volume);
        OpenMenu();
        Assert.Equal(0.8f, Get<Slider>("SoundSlider").value);
        Assert.Equal(0.8f, AudioListener.volume);
    }

    [Fact]
    public void GraphicsQualitySetsEachLevelAndIsKept()
    {
        OpenMenu();
        // A far clip of 150 on a fresh menu matches the level 1 values below, and level 0 later
        // gives 100.
        Assert.Equal(150f, Get<Camera>("MenuCamera").far);
        Run("set QualitySlider 2");
        Assert.Equal(200f, Get<Camera>("MenuCamera").far);
        Assert.Equal(LightShadows.Hard, Get<Light>("Sun").shadows);
        Assert.Equal(new[] { 80f, 1f, 200f, 80f, 45f }, Terrain());
        Run("set QualitySlider 0");
        Assert.Equal(LightShadows.None, Get<Light>("Sun").shadows);
        Assert.Equal(new[] { 40f, 0.2f, 100f, 25f, 30f }, Terrain());
        // A slider value of 1.7 gives the level 1 settings, so the value is cut down to a whole
        // level rather than rounded up to 2.
        Run("set QualitySlider 1.7");
        Assert.Equal(new[] { 50f, 0.7f, 150f, 35f, 45f }, Terrain());
        Run("set QualitySlider 0");
        OpenMenu();
        Assert.Equal(100f, Get<Camera>("MenuCamera").far);
    }

    /// <summary>
    /// Returns the terrain's detail and tree settings in a fixed order, to compare with the
    /// expected arrays above.
    /// </summary>
    private static float[] Terrain()
    {
        var t = Get<UnityEngine.Terrain>("MenuTerrain");
        return new[] { t.detailObjectDistance, t.detailObjectDensity, t.treeDistance, t.treeBillboardDistance, t.treeCrossFadeLength };
    }
}
