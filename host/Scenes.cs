// The game's scenes, built from the real scripts with their fields set as the Inspector would.
// Missing art is a blank placeholder: an empty Sprite or AudioClip.
using System.Linq;
using System.Reflection;
using Assets;
using Assets.Scripts.LevelScores;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set by Host.Start before Register and read only when BuildMenu runs, where it is copied into
    /// the leaderboards controller; it is null when neither a program argument nor the environment
    /// variable gave one.
    /// </summary>
    public static string RankingServerUrl;
    /// <summary>
    /// Shared by the start scene's GameInfoInitializer and the menu's profile panel, so both point
    /// players to the same policy page.
    /// </summary>
    public const string PrivacyPolicyUrl = "https://example.com/privacy-policy";

    /// <summary>
    /// Host.Start calls this on every restart, so the list is cleared first to keep entries from
    /// piling up. Entries go in the order added, which gives Start index 0, Menu 1, Game 2 and
    /// SnowMap 3; the two race scenes share BuildRace and differ only in map count.
    /// </summary>
    public static void Register()
    {
        SceneManager.BuildList.Clear();
        Add("Start", BuildStart);
        Add("Menu", BuildMenu);
        Add("Game", () => BuildRace(3));
        Add("SnowMap", () => BuildRace(1));
    }

    /// <summary>
    /// Stores the builder without running it, so each scene's objects are only created when
    /// something calls that builder.
    /// </summary>
    private static void Add(string name, System.Action builder)
    {
        SceneManager.BuildList.Add(new System.Collections.Generic.KeyValuePair<string, System.Action>(name, builder));
    }

    /// <summary>
    /// Wires the policy screen to the ads, rewarded video and loading objects it later shows; all
    /// of these start inactive, so nothing but the policy controller and game info is live on the
    /// first frame.
    /// </summary>
    public static void BuildStart()
    {
        var info = New<GameInfoInitializer>("GameInfo");
        info.GameVersion = "1.0";
        info.PrivacyPolicyLink = PrivacyPolicyUrl;
        // The chained assignment gives both store links the same value.
        info.MoreGamesAppStore = info.MoreGamesGooglePlay = "https://example.com/more-games";

        var policy = New<PolicyController>("Policy");
        // PolicyWindow is an inactive child of Policy, and PolicyMessage is created under it, so
        // the message stays out of Host.Screen, which lists only texts active in the hierarchy,
        // until the window is activated.
        policy.PolicyWindow = New("PolicyWindow", policy.transform, false);
        policy.PolicyMessage = Label("PolicyMessage", policy.PolicyWindow.transform, "Please read and accept our privacy policy.").gameObject;
        var adverts = New<AdvertsPlugin>("Adverts", null, false);
        adverts.InterstitialGooglePlayAdUnitID = "interstitial-google-play";
        adverts.InterstitialAppStoreAdUnitID = "interstitial-app-store";
        policy.Adverts = adverts.gameObject;
        policy.UnityAds = New<UnityAdsController>("UnityAds", null, false).gameObject;
        // The policy holds UnityAds as a GameObject, so the component is fetched back from it to
        // set the placement ID.
        policy.UnityAds.GetComponent<UnityAdsController>().RewardedVideoPlacementId = "rewardedVideo";
        policy.Loading = New<LoadMenu>("Loading", null, false).gameObject;
        // The spinner is active itself but sits under the inactive Loading object, so it only runs
        // once Loading is activated.
        New<LoadingImageController>("LoadingSpinner", policy.Loading.transform);
    }

    /// <summary>
    /// Order matters here: the camera and its mover are made before the windows that share them,
    /// the track window before the ranking window whose top panel receives three of its labels, and
    /// the rank views and deleter before the leaderboards controller that needs them.
    /// </summary>
    public static void BuildMenu()
    {
        var menu = New<MenuController>("MenuController");
        // The menu camera starts at (0, 10, -10); CameraOnHide below uses the same coordinates, so
        // hiding the track window points the camera back to its starting place.
        var camera = New<Camera>("MenuCamera", null, true, 0, 10, -10);
        camera.tag = "MainCamera";
        var cameraController = camera.gameObject.AddComponent<CameraController>();
        // A single SmoothMovement on the camera, targeting its own transform, is handed to both
        // the track window and the car window, so both steer the same camera.
        var cameraMovement = Mover(camera.gameObject);
        var sun = New<Light>("Sun");
        var terrain = New<Terrain>("MenuTerrain");
        menu.ScrollMenu = Mover(New("ScrollMenu"));

        var gameMode = New<SelectGameModeWindowController>("GameModeWindow");
        // Scroll pivots are spaced along x: game mode at -20, tracks at 0, cars at 20 and loading
        // windows at 40.
        gameMode.ScrollPivotPosition = New("GameModePivot", null, true, -20).transform;
        gameMode.TopPanel = Panel("GameModeTop", gameMode.transform);
        gameMode.BottomPanel = Panel("GameModeBottom", gameMode.transform);
        menu.SelectGameModeWindowController = gameMode;

        var trackWindow = New<SelectTrackWindowController>("TrackWindow");
        // A Button, an AudioSource with a blank Click clip and a ButtonSound make the track window
        // clickable; Host.Send invokes a Button's onClick before it sends the message.
        trackWindow.gameObject.AddComponent<Button>();
        trackWindow.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Click" };
        trackWindow.gameObject.AddComponent<ButtonSound>();
        string[] trackNames = { "Canyon", "Forest", "Coast", "Snow" };
        string[] distances = { "3.2 km", "4.5 km", "5.1 km", "2.8 km" };
        // Four inactive tracks, Track01 to Track04, with TrackType 0 to 3; each camera pivot is 20
        // further along x, so Track03 (i = 2) gets its camera pivot at (40, 5, -10) and its rect
        // pivot at x = 4.
        trackWindow.Tracks = Enumerable.Range(0, 4).Select(i =>
        {
            var track = New<TrackInfo>("Track0" + (i + 1), trackWindow.transform, false);
            track.trackType = (TrackInfo.TrackType)i;
            track.Name = trackNames[i];
            track.Distance = distances[i];
            track.CameraPivot = New(track.name + "CameraPivot", null, true, i * 20, 5, -10).transform;
            track.ActiveRectPivot = New(track.name + "RectPivot", null, true, i * 2).transform;
            return track;
        }).ToArray();
        // Only tracks 2 to 4 get an unlock popup; i - 1 picks the name, so BuyTrack02PopUp asks to
        // unlock Forest. Track01 has no popup.
        trackWindow.BuyTrackPopUp = new[] { 2, 3, 4 }.Select(i => Label("BuyTrack0" + i + "PopUp", trackWindow.transform, "Unlock " + trackNames[i - 1] + "?", false).gameObject).ToArray();
        trackWindow.BuyNoAdsPopUp = Label("BuyNoAdsPopUp", trackWindow.transform, "Remove ads?", false).gameObject;
        trackWindow.ScrollPivotPosition = New("TrackPivot").transform;
        trackWindow.OnEnabledPosition = New("TrackWindowPosition").transform;
        trackWindow.TopPanel = Panel("TrackTop", trackWindow.transform);
        trackWindow.BottomPanel = Panel("TrackBottom", trackWindow.transform);
        trackWindow.SmoothCameraMovement = cameraMovement;
        trackWindow.SmoothActiveRectMovement = Mover(New("ActiveRect"));
        trackWindow.CameraPositionOnHide = New("CameraOnHide", null, true, 0, 10, -10).transform;
        trackWindow.TrackType = Label("TrackType", trackWindow.TopPanel.transform);
        trackWindow.TrackName = Label("TrackName", trackWindow.TopPanel.transform);
        trackWindow.TrackDistance = Label("TrackDistance", trackWindow.TopPanel.transform);
        menu.SelectTrackWindowController = trackWindow;

        var ranking = New<RankingWindowController>("RankingWindow");
        ranking.TopPanel = Panel("RankingTop", ranking.transform);
        ranking.BottomPanel = Panel("RankingBottom", ranking.transform);
        // These three labels are fields of the track window but are parented under the ranking
        // window's top panel, so the track window fills in text that shows in the ranking window.
        trackWindow.TrackTypeInRanksWindow = Label("RanksTrackType", ranking.TopPanel.transform);
        trackWindow.TrackNameInRanksWindow = Label("RanksTrackName", ranking.TopPanel.transform);
        trackWindow.TrackDistanceInRanksWindow = Label("RanksTrackDistance", ranking.TopPanel.transform);
        // Rank view for TrackType 0; the same object is handed to the PlayerRanksDisplayController
        // further down.
        ranking.playerRankInfoInRankingWindow = RankView("RankingWindowRank", ranking.TopPanel.transform, 0);
        ranking.BlackBackGround = New("BlackBackground", ranking.transform, false);
        ranking.PlayerProfilePanel = Panel("ProfilePanel", ranking.transform);
        // The profile controller is added to the panel's own object, so profile.transform is the
        // panel and the toggle and sliders below are its children.
        var profile = ranking.PlayerProfilePanel.gameObject.AddComponent<PlayerProfileWindowController>();
        profile.PrivacyPolicyLink = PrivacyPolicyUrl;
        profile.gyroSteeringToggle = New<Toggle>("GyroToggle", profile.transform);
        var sound = New<AudioVolumeAdjuster>("SoundSettings", profile.transform);
        sound.SoundVolumeSlider = New<Slider>("SoundSlider", sound.transform);
        var quality = New<GraphicsQualityAdjuster>("QualitySettings", profile.transform);
        quality.QualitySlider = New<Slider>("QualitySlider", quality.transform);
        quality.Camera = camera;
        quality.DirectionaLight = sun;
        quality.Terrian = new[] { terrain };

        ranking.NameChangePanel = Panel("NamePanel", ranking.transform);
        // As with the profile, the name controller lives on the panel object itself; the ranking
        // name label goes under the ranking top panel, the profile name label under the profile
        // panel.
        var chooseName = ranking.NameChangePanel.gameObject.AddComponent<ChooseNameWindowController>();
        chooseName.PlayerNameInput = Label("NameInput", chooseName.transform);
        chooseName.InputPlaceHolder = Label("NamePlaceholder", chooseName.transform, "Rider");
        chooseName.nameInputField = New<InputField>("NameInputField", chooseName.transform);
        chooseName.NameInRankingWindow = Label("RankingName", ranking.TopPanel.transform);
        chooseName.NameInProfilePanel = Label("ProfileName", profile.transform);
        ranking.ChooseNameWindowController = chooseName;
        ranking.AccountDeletePanel = Panel("DeletePanel", ranking.transform);
        Label("DeleteQuestion", ranking.AccountDeletePanel.transform, "Delete your account and your times?");
        ranking.AccountDeleteInProgressPanel = Panel("DeleteInProgressPanel", ranking.transform);
        var deleter = ranking.AccountDeleteInProgressPanel.gameObject.AddComponent<DeleteAccountInProgressController>();
        deleter.Message = Label("DeleteMessage", deleter.transform);
        // Green marks a successful delete and red a failed one.
        deleter.SuccessfulColor = new Color(0, 1, 0);
        deleter.UnSuccessfulColor = new Color(1, 0, 0);
        deleter.BackToMenuButton = New("BackToMenuButton", deleter.transform, false);
        menu.RankingWindowController = ranking;

        var ranks = New<PlayerRanksDisplayController>("PlayerRanks");
        // One rank view per track, Track01Rank to Track04Rank, under the track window's bottom
        // panel, with TrackType equal to its index.
        ranks.playerTrackRankingsInMenu = Enumerable.Range(0, 4).Select(i => RankView("Track0" + (i + 1) + "Rank", trackWindow.BottomPanel.transform, i)).ToArray();
        ranks.playerTrackRankingInMenuInRankingWindow = ranking.playerRankInfoInRankingWindow;
        var leaderboards = New<LeaderboardsWindowController>("Leaderboards", ranking.transform);
        // The URL is copied once, when the menu is built; changing Scenes.RankingServerUrl
        // afterwards only reaches menus built later.
        leaderboards.RankingServerUrl = RankingServerUrl;
        // Each list gets five rows, so the leaderboards show at most five top players and five
        // nearby players.
        leaderboards.TopPlayersRows = Rows("TopRow", ranking.BottomPanel.transform);
        leaderboards.PlayerSurroundingsRows = Rows("NearRow", ranking.BottomPanel.transform);
        leaderboards.PlayerRanksDisplayController = ranks;
        leaderboards.DeleteAccountInProgressController = deleter;
        ranking.LeaderboardsWindowController = leaderboards;

        var carWindow = New<SelectCarWindowController>("CarWindow");
        carWindow.ScrollPivotPosition = New("CarPivot", null, true, 20).transform;
        // Free play uses the same pivot and position objects as the ranked mode.
        carWindow.ScrollPivotPositionOnFreePlay = carWindow.ScrollPivotPosition;
        carWindow.OnEnabledPosition = New("CarWindowPosition", null, true, 20).transform;
        carWindow.OnEnabledPositionOnFreePlay = carWindow.OnEnabledPosition;
        carWindow.TopPanel = Panel("CarTop", carWindow.transform);
        carWindow.BottomPanel = Panel("CarBottom", carWindow.transform);
        carWindow.CarLockedPanel = Panel("CarLockedPanel", carWindow.transform);
        Label("CarLocked", carWindow.CarLockedPanel.transform, "Locked: collect car points");
        carWindow.playerCarParts = Label("CarPoints", carWindow.CarLockedPanel.transform);
        carWindow.GetCarPointsPanel = Panel("GetCarPointsPanel", carWindow.transform);
        // The rewarded video button is told which car window to update.
        New<RewardedVideoController>("WatchVideoButton", carWindow.GetCarPointsPanel.transform).SelectCarWindowController = carWindow;
        carWindow.YouEarnedCarPointPanel = Panel("EarnedPointPanel", carWindow.transform);
        Label("EarnedPoint", carWindow.YouEarnedCarPointPanel.transform, "You earned a car point!");
        carWindow.NewCarUnlockedPanel = Panel("NewCarPanel", carWindow.transform);
        carWindow.NewCarUnlockedImage = New<Image>("NewCarImage", carWindow.NewCarUnlockedPanel.transform);
        // Five inactive cars F1_1 to F1_5, whose CarType is their index and whose unlock cost is
        // the paired number: F1_1 costs 0 points and F1_4 (i = 3) costs 10.
        carWindow.Cars = new[] { 0, 3, 6, 10, 15 }.Select((points, i) =>
        {
            var car = New<CarMenuInfo>("F1_" + (i + 1), carWindow.transform, false);
            car.carType = (CarMenuInfo.CarType)i;
            car.carPointToUnlock = points;
            car.CarImage = new Sprite { name = car.name + "Image" };
            car.cameraController = cameraController;
            // The car's Collider field holds a plain child GameObject, not a Collider component.
            car.Collider = New(car.name + "Collider", car.transform);
            return car;
        }).ToArray();
        carWindow.CameraMovement = cameraMovement;
        menu.SelectCarWindowController = carWindow;

        // Separate loading windows serve the ranked race and free play.
        menu.LoadingWindowController = LoadingWindow("LoadingWindow");
        menu.LoadingWindowControllerOnFreePlay = LoadingWindow("FreePlayLoadingWindow");
        menu.RateMessageBoxController = New<RateMessageBox>("RateMessageBox", null, false);
    }

    /// <summary>
    /// Builds one race scene with mapCount maps and starts, a tagged bike, the result windows, a
    /// timer, four checkpoints, three car points, the menus and the cameras; the Game scene passes
    /// 3 and SnowMap 1.
    /// </summary>
    public static void BuildRace(int mapCount)
    {
        var game = New<GameController>("GameController");
        game.GamePlayTimer = game.gameObject.AddComponent<GamePlayTimer>();
        game.Maps = Enumerable.Range(1, mapCount).Select(i => New("Map" + i)).ToArray();
        game.MotorbikesTransform = Enumerable.Range(1, mapCount).Select(i =>
        {
            // Start i sits at (i * 100, 1, 0), turned i * 90 degrees about y, so Start2 is at
            // (200, 1, 0) facing 180 degrees.
            var start = New("Start" + i, null, true, i * 100, 1, 0).transform;
            start.rotation = Quaternion.Euler(0, i * 90, 0);
            return start;
        }).ToArray();
        // The start position is always the first start, whatever the map count.
        game.StartPosition = game.MotorbikesTransform[0];
        var bike = New<BikeControl>("Motorbike");
        bike.tag = "Player";
        var body = bike.gameObject.AddComponent<Rigidbody>();
        // The bike carries its own Collider, so a Host command that names Motorbike as the other
        // object hands over this component when the method takes a Collider; the Car-tagged
        // collider is a separate child object.
        bike.gameObject.AddComponent<Collider>();
        New<Collider>("CarCollider", bike.transform).tag = "Car";
        game.Motorbike = bike.gameObject;

        game.ExitWindowController = New<ExitWindowController>("ExitWindow", null, false);
        Label("ExitQuestion", game.ExitWindowController.transform, "Leave the race?");
        game.NoRecordWindowController = New<NoRecordWindowController>("NoRecordWindow", null, false);
        game.NoRecordWindowController.CurrentRaceTime = Label("NoRecordRaceTime", game.NoRecordWindowController.transform);
        game.NoRecordWindowController.BestRaceTime = Label("NoRecordBestTime", game.NoRecordWindowController.transform);
        game.NewRecordWindowController = New<NewRecordWindowController>("NewRecordWindow", null, false);
        game.NewRecordWindowController.NewRecordTime = Label("NewRecordTime", game.NewRecordWindowController.transform);
        game.NewRecordWindowController.PrevoisRecordTime = Label("PreviousRecordTime", game.NewRecordWindowController.transform);
        // The loading window starts inactive; the image under it is swapped between the free play
        // and ranked sprites set below.
        game.LoadingWindow = New("LoadingWindow", null, false);
        game.LoadingImage = New<Image>("LoadingImage", game.LoadingWindow.transform);
        New<LoadingImageController>("LoadingSpinner", game.LoadingWindow.transform);
        game.LoadingImageOnFreePlay = new Sprite { name = "FreePlayLoading" };
        game.LoadingImageOnRacingRace = new Sprite { name = "RankingRaceLoading" };
        game.InterstitialController = New<InterstitialController>("Interstitial");
        game.InterstitialController.AdUnitID = "interstitial-race";

        // Timer and its TimeOnScreen group both start inactive, so the minute, second and
        // millisecond labels stay hidden until both are activated.
        var timer = New<TimerController>("Timer", null, false);
        timer.StartCountDownText = Label("CountDown", timer.transform);
        timer.TimeOnScreen = New("TimeOnScreen", timer.transform, false);
        timer.MinutesOnScreen = Label("Minutes", timer.TimeOnScreen.transform);
        timer.SecondsOnScreen = Label("Seconds", timer.TimeOnScreen.transform);
        timer.MiliSecondsOnScreen = Label("Milliseconds", timer.TimeOnScreen.transform);
        game.TimerController = timer;

        var checkPoints = New<CheckPointsController>("CheckPoints");
        checkPoints.infoText = Label("CheckPointInfo", checkPoints.transform, "You missed a checkpoint!", false).gameObject;
        checkPoints.warningImage = New<Image>("CheckPointWarning", checkPoints.transform, false);
        // Four checkpoints along z at 50, 100, 150 and 200, all at x = 100; the first three are
        // CheckPoint0 to CheckPoint2 and the last, named Finish, is the only one flagged final.
        checkPoints.CheckPoints = Enumerable.Range(0, 4).Select(i =>
        {
            var checkPoint = New<CheckPoint>(i < 3 ? "CheckPoint" + i : "Finish", checkPoints.transform, true, 100, 1, 50 * (i + 1));
            checkPoint.gameObject.AddComponent<Collider>();
            checkPoint.number = i;
            checkPoint.FinalCheckPoint = i == 3;
            checkPoint.CheckPointsController = checkPoints;
            return checkPoint;
        }).ToArray();

        var audio = New<AudioController>("AudioController");
        audio.AudioScource = audio.gameObject.AddComponent<AudioSource>();
        // These clip fields are private, so they are set through reflection, as the Inspector
        // would set them.
        SetField(audio, "CarPointCollectedSound", new AudioClip { name = "CarPointCollected" });
        SetField(audio, "CarUnlockedSound", new AudioClip { name = "CarUnlocked" });
        // Three car points at z = 40, 80 and 120, numbered 1 to 3 through their private field;
        // each gets a Collider and a RotateAround.
        for (var i = 1; i <= 3; i++)
        {
            var carPoint = New<CarPointTrigger>("CarPoint" + i, null, true, 100, 1, 40 * i);
            SetField(carPoint, "_carPointNumber", i);
            carPoint.gameObject.AddComponent<Collider>();
            carPoint.gameObject.AddComponent<RotateAround>();
        }

        // The pause canvas and rate canvas start inactive and are shared by both the pause menu
        // and the in-game menu; the thanks text is inactive even inside the rate canvas.
        var menuCanvas = New("MenuCanvas", null, false);
        Label("Paused", menuCanvas.transform, "Paused");
        var rateCanvas = New("RateCanvas", null, false);
        var rateStars = New("RateStars", rateCanvas.transform);
        Label("ThanksText", rateCanvas.transform, "Thank you for rating!", false);
        var pauseMenu = New<GameMenuController>("PauseMenu");
        pauseMenu.MenuCanvas = menuCanvas;
        pauseMenu.RateCanvas = rateCanvas;
        pauseMenu.RateStars = rateStars;
        var inGameMenu = New<InGameMenuController>("InGameMenu");
        inGameMenu.MenuCanvas = menuCanvas;
        inGameMenu.RateCanvas = rateCanvas;
        inGameMenu.RateStars = rateStars;

        var airTime = New<AirTimeScript>("AirTime");
        // The air time canvas starts inactive and carries an Animator; its second and millisecond
        // labels and the praise and flip texts live under it.
        airTime.AirTimeCanvas = New("AirTimeCanvas", null, false);
        airTime.AirTimeCanvas.AddComponent<Animator>();
        airTime.SecondsInAir = Label("AirSeconds", airTime.AirTimeCanvas.transform);
        airTime.MiliSecondsInAir = Label("AirMilliseconds", airTime.AirTimeCanvas.transform);
        airTime.SpecialText = Label("PraiseText", airTime.AirTimeCanvas.transform).gameObject;
        airTime.FlipText = Label("FlipText", airTime.AirTimeCanvas.transform).gameObject;
        airTime.Bike = bike.gameObject;
        // FlipHelp is a child of the bike with a DetectTrigger on it.
        airTime.FlipHelp = New<DetectTrigger>("FlipHelp", bike.transform).gameObject;
        airTime.FlipTop = New("FlipTop");
        airTime.FlipTop2 = New("FlipBottom");

        // The follow camera is tagged MainCamera and trails the bike transform.
        var mainCamera = New<Camera>("MainCamera", null, true, 0, 5, -10);
        mainCamera.tag = "MainCamera";
        mainCamera.gameObject.AddComponent<SmoothFollow>().target = bike.transform;
        New<FollowCar>("MapCamera").Car = bike.transform;
        var rearCamera = New<RearLookAt>("RearCamera", bike.transform, true, 0, 1.5f, 1);
        rearCamera.target = New("RearTarget", bike.transform, true, 0, 1).transform;
        var arrow = New<PointAtObject>("CheckPointArrow");
        // The arrow points at the last checkpoint, the Finish.
        arrow.target = checkPoints.CheckPoints.Last().transform;
        arrow.CarPossition = bike.transform;
        var wind = New<AdjustWindSound>("WindSound", bike.transform);
        wind.gameObject.AddComponent<AudioSource>();
        // The wind sound reads the bike's Rigidbody created above.
        wind.motorbike = body;

        New<interactiveObject>("LightSwitch").redLight = New<Light>("RedLight");
        var pauseButton = New<ChangeImageOnClick>("PauseButton");
        pauseButton.Image = pauseButton.gameObject.AddComponent<Image>();
        pauseButton.Normal = new Sprite { name = "PauseNormal" };
        pauseButton.SpriteWhenClicked = new Sprite { name = "PausePressed" };
        New<SceneLoaded>("SceneLoaded");
        New<CarPartsCollectionController>("CarPartsCollection");
    }

    /// <summary>
    /// The parent is set before the position, then the active state last; an object made inactive,
    /// or made under an inactive parent, is not activeInHierarchy, so Host.Find ranks it after an
    /// active object of the same name and Host.Screen skips its texts.
    /// </summary>
    private static GameObject New(string name, Transform parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        gameObject.transform.position = new Vector3(x, y, z);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Adds one component of T to a new object and returns the component, so callers reach the
    /// object through .gameObject.
    /// </summary>
    private static T New<T>(string name, Transform parent = null, bool active = true, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        return New(name, parent, active, x, y, z).AddComponent<T>();
    }

    /// <summary>
    /// Text defaults to empty; an inactive label, or one under an inactive parent, stays off the
    /// screen Host prints.
    /// </summary>
    private static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var label = New<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The mover first targets its own transform, so it starts where it stands; Panel redirects it
    /// afterwards.
    /// </summary>
    private static SmoothMovement Mover(GameObject gameObject)
    {
        var mover = gameObject.AddComponent<SmoothMovement>();
        mover.target = gameObject.transform;
        return mover;
    }

    // A panel that slides between its shown and hidden places.
    private static SlideAppearPanel Panel(string name, Transform parent)
    {
        var panel = New<SlideAppearPanel>(name, parent);
        // The shown place sits at the parent's origin and also serves as the place used when the
        // keyboard is visible; the hidden place is 20 units lower.
        panel.PanelActivePosition = panel.PanelOnKeyboardVisiblePosition = New(name + "Shown", parent).transform;
        panel.PanelDisactivePosition = New(name + "Hidden", parent, true, 0, -20).transform;
        panel._panelSmothMovement = Mover(panel.gameObject);
        // Setting the target after Mover points a new panel at its hidden place.
        panel._panelSmothMovement.target = panel.PanelDisactivePosition;
        return panel;
    }

    private static PlayerTrackRankingInMenu RankView(string name, Transform parent, int track)
    {
        // The number, postfix and arrow sit under the inactive ActiveRankInfo, and the "No rank
        // yet" text is inactive too, so the view shows nothing until one of the two groups is
        // activated.
        var view = New<PlayerTrackRankingInMenu>(name, parent);
        view.TrackType = (TrackInfo.TrackType)track;
        view.ActiveRankInfo = New(name + "Info", view.transform, false);
        view.UnActiveRankInfo = Label(name + "None", view.transform, "No rank yet", false).gameObject;
        view.Rank = Label(name + "Number", view.ActiveRankInfo.transform);
        view.TH_postfix = Label(name + "Postfix", view.ActiveRankInfo.transform);
        // The postfix is positioned from the rank number's transform.
        view.TH_postfix.gameObject.AddComponent<TH_postfixPosition>().Rank = view.Rank.transform;
        view.RankingArrow = New<Image>(name + "Arrow", view.ActiveRankInfo.transform);
        view.RankingArrowUp = new Sprite { name = "RankUp" };
        view.RankingArrowDown = new Sprite { name = "RankDown" };
        return view;
    }

    private static BestScoreOnTrackGuiRow[] Rows(string name, Transform parent)
    {
        // Five inactive rows named name1 to name5.
        return Enumerable.Range(1, 5).Select(i =>
        {
            var row = New<BestScoreOnTrackGuiRow>(name + i, parent, false);
            row.Ranking = Label(row.name + "Rank", row.transform);
            row.Name = Label(row.name + "Name", row.transform);
            row.BestTimeMinutes = Label(row.name + "Minutes", row.transform);
            row.BestTimeSeconds = Label(row.name + "Seconds", row.transform);
            row.BestTimeMiliseconds = Label(row.name + "Milliseconds", row.transform);
            // The leaderboards use gold for the current player's row and white for everyone
            // else's.
            row.CurrentPlayerRowColor = new Color(1, 0.8f, 0);
            row.OtherPlayerRowColor = new Color(1, 1, 1);
            return row;
        }).ToArray();
    }

    private static LoadingWindowController LoadingWindow(string name)
    {
        // The window starts inactive, with its pivot and position at x = 40, and it carries one
        // loading sprite per track.
        var window = New<LoadingWindowController>(name, null, false);
        window.ScrollPivotPosition = New(name + "Pivot", null, true, 40).transform;
        window.OnEnabledPosition = New(name + "Position", null, true, 40).transform;
        window.BackgroundImage = New<Image>(name + "Image", window.transform);
        window.Track1Image = new Sprite { name = "Track01Loading" };
        window.Track2Image = new Sprite { name = "Track02Loading" };
        window.Track3Image = new Sprite { name = "Track03Loading" };
        window.Track4Image = new Sprite { name = "Track04Loading" };
        New<LoadingImageController>(name + "Spinner", window.transform);
        return window;
    }

    // Sets a private [SerializeField] field, as the Inspector does.
    private static void SetField(object target, string field, object value)
    {
        // The name must match a non-public instance field found on the target's runtime type, or
        // GetField returns null and SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
