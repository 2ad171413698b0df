/*
 * Tests the online best-time rankings against a local server started by StartServer. Another
 * player is simulated by writing their guid, nick and track time to PlayerPrefs, opening the menu
 * to send them, and then wiping the prefs. The tests cover ranking rows and colours, the rank
 * postfix and arrow, choosing a name, and deleting an account with and without a connection.
 * Because OtherPlayerFinished deletes all prefs, each test sets this player's guid and nick
 * afterwards.
 */
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;
using Assets.Scripts;
using Assets.Scripts.LevelScores;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankingTests : GameTest
{
    // Another player's best time reaches the server when that player's menu opens.
    private void OtherPlayerFinished(string guid, string nick, string bestTime)
    {
        PlayerInfoPrefs.UniqueGuid = guid;
        PlayerInfoPrefs.Nick = nick;
        PlayerInfoPrefs.SetBestRaceInfo(new BestRaceInfo { Track = "Track01", BestTime = bestTime, CarType = "F1_1" });
        OpenMenu();
        // Wiping the prefs removes that player's identity locally, so their record remains only on
        // the server.
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void FinishedRaceReachesTheRankingsWithThisPlayersRowColoured()
    {
        StartServer();
        OtherPlayerFinished("ann", "Ann", "00:00:02.0500000");
        PlayerInfoPrefs.UniqueGuid = "bob";
        PlayerInfoPrefs.Nick = "Bob";
        OpenRace(0, GameMode.RankingRace);
        // Bob's 3 seconds is slower than Ann's 2.05, so Ann ranks first and Bob second.
        FinishRace(3);
        Run("GameController LoadRanks", "wait 0.1");

        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Shown("RankingTop") && Shown("RankingBottom"));
        // "00:00:02.0500000" splits into minutes "00", seconds "02" and milliseconds "050".
        Assert.Equal(new[] { "1", "Ann", "00", "02", "050" }, new[] { Text("TopRow1Rank"), Text("TopRow1Name"), Text("TopRow1Minutes"), Text("TopRow1Seconds"), Text("TopRow1Milliseconds") });
        Assert.Equal(new[] { "2", "Bob", "03" }, new[] { Text("TopRow2Rank"), Text("TopRow2Name"), Text("TopRow2Seconds") });
        Assert.Equal(new Color(1, 1, 1), Get<Text>("TopRow1Name").color);
        // Only this player's row gets the orange name colour, and other rows stay white.
        Assert.Equal(new Color(1, 0.8f, 0), Get<Text>("TopRow2Name").color);
        Assert.Equal("Bob", Text("NearRow2Name"));
        Assert.False(Active("TopRow3") || Active("NearRow3"));
        // Rank 2 takes the postfix ND, both on the track entry and in the ranking window. Track02
        // has no time, so its rank info stays hidden.
        Assert.Equal(new[] { "2", "ND" }, new[] { Text("Track01RankNumber"), Text("Track01RankPostfix") });
        Assert.Equal(new[] { "2", "ND" }, new[] { Text("RankingWindowRankNumber"), Text("RankingWindowRankPostfix") });
        Assert.Equal("RankUp", Get<Image>("Track01RankArrow").sprite.name);
        Assert.False(Active("Track02RankInfo"));

        // With the server stopped, the ranking panel still opens from the play button but shows no
        // rows.
        StopServer();
        OpenMenu();
        Run("TrackWindow PlayButtonClicked");
        Assert.True(Shown("RankingTop"));
        Assert.False(Active("TopRow1"));
    }

    [Fact]
    public void ChosenNameIsStoredShownAndPutInThisPlayersRows()
    {
        StartServer();
        OpenMenu();
        // A best time stored before any name is chosen makes the play button open the name panel,
        // with the input already focused.
        PlayerInfoPrefs.SetBestRaceInfoOnCurrentTrack(System.TimeSpan.FromSeconds(3));
        OpenMenu();
        Run("TrackWindow PlayButtonClicked");
        Assert.True(Shown("NamePanel") && Get<InputField>("NameInputField").isFocused);
        // Saving with no value set stores "Rider" and shows it in the ranking, the profile and
        // this player's top row.
        Run("set NameInput", "NamePanel SaveNameClicked");
        Assert.Equal("Rider", PlayerInfoPrefs.Nick);
        Assert.Equal(new[] { "Rider", "Rider", "Rider" }, new[] { Text("RankingName"), Text("ProfileName"), Text("TopRow1Name") });
        Assert.True(Shown("RankingTop") && !Shown("NamePanel"));

        Run("RankingWindow ShowNameChangePanel", "set NameInput Zed", "NamePanel SaveNameClicked");
        Assert.Equal(new[] { "Zed", "Zed", "Zed" }, new[] { PlayerInfoPrefs.Nick, Text("TopRow1Name"), Text("NearRow1Name") });
    }

    [Fact]
    public void DeletedAccountIsForgottenAndItsPrefsWiped()
    {
        StartServer();
        OtherPlayerFinished("bob", "Bob", "00:00:03.0000000");
        PlayerInfoPrefs.UniqueGuid = "bob";
        PlayerInfoPrefs.Nick = "Bob";
        OpenMenu();
        Run("RankingWindow ShowPlayerProfilePanel", "RankingWindow ShowAccountDeletePanel");
        Assert.True(Shown("DeletePanel") && !Shown("ProfilePanel"));
        // With the server up, deletion reports success and clears the chosen-name flag.
        Run("RankingWindow ShowAccountDeleteInProgressPanel");
        Assert.True(Shown("DeleteInProgressPanel") && Active("BackToMenuButton"));
        Assert.Equal("Account Deleted!", Text("DeleteMessage"));
        Assert.False(PlayerInfoPrefs.HasNameBeenChoosen());
        Run("DeleteInProgressPanel BackToMainMenuClicked");
        Assert.Equal("Menu", Application.loadedLevelName);

        // After Bob's deletion, Ann is the only row left.
        OtherPlayerFinished("ann", "Ann", "00:00:05.0000000");
        PlayerInfoPrefs.UniqueGuid = "ann";
        OpenMenu();
        Assert.Equal("Ann", Text("TopRow1Name"));
        Assert.False(Active("TopRow2"));

        StopServer();
        PlayerInfoPrefs.Nick = "Ann";
        // With the server down, deletion shows a red connection-problem message and keeps the
        // chosen name.
        Run("RankingWindow ShowAccountDeleteInProgressPanel");
        Assert.Equal("Account Not Deleted - Connection Problem!", Text("DeleteMessage"));
        Assert.Equal(new Color(1, 0, 0), Get<Text>("DeleteMessage").color);
        Assert.True(PlayerInfoPrefs.HasNameBeenChoosen());
    }

    [Fact]
    public void RankPostfixAndArrowFollowEachNewRank()
    {
        OpenMenu();
        var view = Get<PlayerTrackRankingInMenu>("Track01Rank");
        // The arrow compares each rank with the one before: 1 is the first, then 2, 3 and 12 are
        // worse (down) and 4 is better (up). Ranks above 3, including 12, all take TH.
        var ranks = new[] { 1, 2, 3, 12, 4 };
        var postfixes = new[] { "ST", "ND", "RD", "TH", "TH" };
        var arrows = new[] { "RankUp", "RankDown", "RankDown", "RankDown", "RankUp" };
        for (var i = 0; i < ranks.Length; i++)
        {
            view.UpdateRankOnView(new BestScoreOnTrackWithRankPosition { Ranking = ranks[i] });
            Assert.Equal(postfixes[i], Text("Track01RankPostfix"));
            Assert.Equal(arrows[i], Get<Image>("Track01RankArrow").sprite.name);
        }
    }

    [Fact]
    public void ScoreRowWithoutAFractionShowsZeroMilliseconds()
    {
        OpenMenu();
        // A time with no fraction, "00:01:05", shows "01" minutes, "05" seconds and "000"
        // milliseconds.
        Get<BestScoreOnTrackGuiRow>("TopRow1").SetScoreRow(new BestScoreOnTrackWithRankPosition { Ranking = 7, Nick = "Cy", BestTime = "00:01:05" }, new Color(1, 1, 1));
        Assert.Equal(new[] { "01", "05", "000" }, new[] { Text("TopRow1Minutes"), Text("TopRow1Seconds"), Text("TopRow1Milliseconds") });
    }
}
