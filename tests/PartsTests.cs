/*
 * Tests smaller game parts: the air-time display, cameras and objects that follow a target, the
 * wind sound, and the startup and race singletons, all through the host's scenes. The walking
 * character, the animals, the door and the car collection are built by hand from new GameObjects
 * instead. Those hand-built cases advance time with Frames, stepping the engine at 30 frames a
 * second, after Launch has set up the prefs and the host. Near checks vectors by distance, with
 * 0.05 as the default.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
    private static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        Assert.InRange((expected - actual).magnitude, 0, tolerance);
    }

    [Fact]
    public void AirTimeShowsAfterFourTenthsWithFlipLabelsAndFadesOnLanding()
    {
        OpenRace(0, GameMode.FreePlay);
        var bike = Get<BikeControl>("Motorbike");
        // Leaving the ground starts the air timer. The display is hidden at 0.3 seconds and shown
        // by 0.5, with the millisecond label taken from the bike's own timer.
        bike.grounded = false;
        Run("wait 0.3");
        Assert.False(Active("AirTimeCanvas"));
        Run("wait 0.2");
        Assert.True(Active("AirTimeCanvas"));
        Assert.Equal("0", Text("AirSeconds"));
        Assert.Equal(((int)(bike.notGroundedTime * 1000)).ToString(), Text("AirMilliseconds"));

        // Setting backflip makes exactly one Backflip! label under AirTime, and the flag is reset
        // afterwards.
        Get<DetectTrigger>("FlipHelp").backflip = true;
        Run("wait 0.2");
        var labels = Engine.Objects.Where(g => g.name == "FlipText" && g.transform.parent == Find("AirTime").transform).ToList();
        Assert.Equal("Backflip!", Assert.Single(labels).GetComponent<Text>().text);
        Assert.False(Get<DetectTrigger>("FlipHelp").backflip);
        Run("wait 1");
        Assert.Contains(Text("PraiseText"), new[] { "WOW!", "AMAZING!", "GREAT!", "FANTASTIC!", "INCREDIBLE!", "MAGNIFICENT!" });

        // On landing, the canvas stays up with the animator's end flag set, then hides within 0.9
        // seconds and destroys the flip label.
        bike.grounded = true;
        Run("wait 0.5");
        Assert.True(Active("AirTimeCanvas") && Get<Animator>("AirTimeCanvas").GetBool("end"));
        Run("wait 0.4");
        Assert.False(Active("AirTimeCanvas"));
        Assert.DoesNotContain(labels[0], Engine.Objects);
    }

    [Fact]
    public void CamerasAndMovingPartsFollowTheirTargets()
    {
        OpenRace(1, GameMode.FreePlay);
        Run("wait 3");
        var bike = Find("Motorbike").transform;
        // The map camera sits 100 units above the bike, and the checkpoint arrow floats 3 units
        // above the bike, pointing at the finish within 1 degree.
        Near(new Vector3(bike.position.x, 100, bike.position.z), Find("MapCamera").transform.position);
        var arrow = Find("CheckPointArrow").transform;
        Near(bike.position + Vector3.up * 3, arrow.position);
        Assert.True(Vector3.Angle(arrow.forward, Find("Finish").transform.position - arrow.position) < 1);
        var camera = Find("MainCamera").transform;
        var behind = camera.position - bike.position;
        // The main camera looks at the bike from behind, within 5 degrees of the bike's backward
        // direction and about 5 units higher.
        Assert.True(Vector3.Angle(camera.forward, bike.position - camera.position) < 1);
        Assert.True(Vector3.Angle(new Vector3(behind.x, 0, behind.z), bike.forward * -1) < 5);
        Assert.Equal(5, behind.y, 0.5);
        var rear = Find("RearCamera").transform;
        // The rear camera's local forward is tilted up, along (0, 0.5, 1) normalized.
        Near(new Vector3(0, 0.5f, 1).normalized, rear.localRotation * Vector3.forward);
        Assert.Equal(270, Find("CarPoint1").transform.eulerAngles.y, 10.0);

        OpenMenu();
        Run("wait 3");
        Near(Find("TrackTopShown").transform.position, Find("TrackTop").transform.position);
        Near(Find("Track01CameraPivot").transform.position, Find("MenuCamera").transform.position);
        // Rank 12 has two digits, so the postfix sits 3.6 + 1.6 × 2 = 6.8 units to the right of
        // the number.
        Get<PlayerTrackRankingInMenu>("Track01Rank").UpdateRankOnView(new BestScoreOnTrackWithRankPosition { Ranking = 12 });
        var rect = Get<SmoothMovement>("ActiveRect");
        rect.rotate = true;
        rect.rotateSpeed = 10;
        rect.target.rotation = Quaternion.Euler(0, 0, 270);
        // With rotate on, the active rect turns to its target's 270 degrees within a second.
        Run("MenuController ShowLoadingWindowController", "wait 1");
        Assert.Equal(270, rect.transform.eulerAngles.z, 1.0);
        Assert.Equal(Find("Track01RankNumber").transform.position.x + 3.6f + 1.6f * 2, Find("Track01RankPostfix").transform.position.x, 3);
        Assert.Equal(270, Find("LoadingWindowSpinner").transform.eulerAngles.z, 10.0);
    }

    [Fact]
    public void WindFollowsSpeedAndButtonsClick()
    {
        OpenRace(0, GameMode.FreePlay);
        Get<Rigidbody>("Motorbike").velocity = new Vector3(25, 0, 0);
        Run("wait 0.1");
        var wind = Get<AudioSource>("WindSound");
        // A speed of 25 squares to 625, so the volume is 0.05 + 625/2500 = 0.3 and the pitch is
        // 0.8 + 625/4900 ≈ 0.928.
        Assert.Equal(0.05f + 625f / 2500, wind.volume, 4);
        Assert.Equal(0.8f + 625f / 4900, wind.pitch, 4);
        Get<AdjustWindSound>("WindSound").Ground = true;
        Get<BikeControl>("Motorbike").grounded = false;
        Run("wait 0.1");
        // With Ground set and the bike in the air, the volume is 0.1 while the pitch still follows
        // speed.
        Assert.Equal(0.1f, wind.volume);
        Assert.Equal(0.8f + 625f / 4900, wind.pitch, 4);

        OpenMenu();
        Assert.False(Get<AudioSource>("TrackWindow").isPlaying);
        Run("TrackWindow NextTrack");
        // The track window's sound plays only once a track arrow is used.
        Assert.True(Get<AudioSource>("TrackWindow").isPlaying);
    }

    private static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Steps one thirtieth of a second at a time until the time is covered, so even 0.01 seconds
    /// runs one step.
    /// </summary>
    private static void Frames(float seconds)
    {
        for (var t = 0f; t < seconds; t += 1f / 30)
            Engine.Step(1f / 30);
    }

    [Fact]
    public void WalkingCharacterMovesMountsOpensDoorsAndCallsTheDog()
    {
        Launch();
        var camera = Add<Camera>("Camera");
        camera.tag = "MainCamera";
        var animator = Add<Animator>("Player");
        var player = animator.gameObject.AddComponent<LocomotionPlayer>();
        Input.SetAxis("Vertical", 1);
        Input.SetButton("Jump", true);
        Frames(0.1f);
        // Forward input with jump held sets Jump, Speed 6 and Direction 0; sideways input alone
        // turns Direction to 90.
        Assert.True(animator.GetBool("Jump"));
        Assert.Equal(6, animator.GetFloat("Speed"), 3);
        Assert.Equal(0, animator.GetFloat("Direction"), 3);
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 0);
        Frames(0.1f);
        Assert.Equal(90, animator.GetFloat("Direction"), 1);
        Input.SetAxis("Horizontal", 0);

        var dog = Add<DogControl>("dog", 0, 1, 2);
        dog.gameObject.AddComponent<Collider>();
        dog.gameObject.AddComponent<AudioSource>();
        dog.gameObject.AddComponent<AnimalSounds>();
        Input.SetKey(KeyCode.E, true);
        // Pressing E near the dog ends its idling and plays its sound.
        Frames(0.1f);
        Assert.False(dog.idling);
        Assert.True(dog.GetComponent<AudioSource>().isPlaying);
        Input.SetKey(KeyCode.E, false);
        Object.Destroy(dog.gameObject);

        var horse = Add<HorseControl>("horse", 0, 1, 2);
        horse.gameObject.AddComponent<Collider>();
        horse.backBone = new GameObject("backBone");
        horse.backBone.transform.position = new Vector3(0, 2, 2);
        horse.horseSaddle = new GameObject("saddle");
        var mountPoint = new GameObject("horseMountPoint").transform;
        mountPoint.parent = horse.transform;
        mountPoint.localPosition = new Vector3(1, 0, 0);
        // E starts the mount. After 1.7 more seconds the horse can be controlled and the rider is
        // a child of the back bone, 0.1 above it. F releases both and unparents the rider.
        Input.SetKey(KeyCode.E, true);
        Frames(0.1f);
        Assert.True(player.ridingHorse);
        Input.SetKey(KeyCode.E, false);
        Frames(1.7f);
        Assert.True(horse.canControll);
        Assert.Equal(horse.backBone.transform, player.transform.parent);
        Near(new Vector3(0, 2.1f, 2), player.transform.position);
        Input.SetKey(KeyCode.F, true);
        Frames(0.1f);
        Assert.False(player.ridingHorse || horse.canControll);
        Assert.Null(player.transform.parent);
        Input.SetKey(KeyCode.F, false);
        Frames(2.1f);
        // Dismounting before the mount has finished leaves the rider off the horse.
        player.transform.position = Vector3.zero;
        Input.SetKey(KeyCode.E, true);
        Frames(0.1f);
        Input.SetKey(KeyCode.E, false);
        Assert.True(player.ridingHorse);
        Input.SetKey(KeyCode.F, true);
        Frames(0.1f);
        Input.SetKey(KeyCode.F, false);
        Frames(1.7f);
        Assert.False(horse.canControll);
        Assert.Null(player.transform.parent);
        Object.Destroy(horse.gameObject);

        // A trigger from a doorway-tagged collider followed by E moves the player to the room 50
        // units along x and swaps which camera is enabled.
        var door = Add<DoorControl>("Door");
        door.tag = "doorway";
        door.teleportTo = Add<Transform>("Room", 50).transform;
        door.camToEnable = Add<Camera>("RoomCamera");
        door.camToEnable.enabled = false;
        door.camToDisable = camera;
        player.gameObject.SendMessage("OnTriggerEnter", door.gameObject.AddComponent<Collider>());
        Input.SetKey(KeyCode.E, true);
        Frames(0.05f);
        Near(new Vector3(50, 0, 0), player.transform.position);
        Assert.True(door.camToEnable.enabled && !camera.enabled);
    }

    [Fact]
    public void CarCollectionCompletesOnceWhenEveryPartIsDone()
    {
        Launch();
        var collection = Add<CarCollectionInfo>("Collection");
        collection.carType = CarMenuInfo.CarType.F1_3;
        // Three parts, with one flag each; the completion event fires once, even though part 1 is
        // reported twice.
        collection.ArePartsCompletedList = new List<bool> { false, false, false };
        var completed = 0;
        collection.OnCarCollectionCompleted += info => completed++;
        Frames(0.1f);
        Assert.True(collection.enabled);
        collection.RegisterQuestPartCompleted(0);
        collection.RegisterQuestPartCompleted(2);
        Assert.Equal(0, completed);
        Assert.False(collection.IsCompleted);
        collection.RegisterQuestPartCompleted(1);
        collection.RegisterQuestPartCompleted(1);
        Assert.Equal(1, completed);
        Assert.True(collection.IsCompleted);
        // Each part is saved under the car type name plus its index, so part 0 of F1_3 is stored
        // under the key F1_30.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "F1_30", "F1_31", "F1_32" }.Select(key => PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void SmallPartsDoWhatTheirCodeSays()
    {
        Launch();
        // Before consent, no advert plugin is registered; activating the loader by hand loads
        // Start by 0.3 seconds and Menu by 0.5.
        Assert.Null(Adverts.AdvertsPlugin);
        Find("Loading").SetActive(true);
        Run("wait 0.3");
        Assert.Equal("Start", Application.loadedLevelName);
        Run("wait 0.2");
        Assert.Equal("Menu", Application.loadedLevelName);

        Launch();
        Run("wait 2.1", "Policy IAgreeButtonClicked");
        // After agreeing, the advert statics point at the scene's components.
        Assert.Equal(Get<AdvertsPlugin>("Adverts"), Adverts.AdvertsPlugin);
        Assert.Equal(Get<UnityAdsController>("UnityAds"), Adverts.UnityAdsController);

        PlayerInfoPrefs.CarPointsCollected = 5;
        OpenRace(0, GameMode.FreePlay);
        // The race scene's components register themselves in the Game statics.
        Assert.Equal(Get<GameController>("GameController"), Game.GameController);
        Assert.Equal(Get<AudioController>("AudioController"), Game.AudioController);
        Assert.False(Get<Light>("RedLight").enabled);
        Run("LightSwitch OnTriggerEnter Motorbike");
        Assert.True(Get<Light>("RedLight").enabled);
        var pauseSprite = Get<Image>("PauseButton").sprite.name;
        // A single frame is enough to change the pause button's sprite.
        Frames(0.01f);
        Assert.NotEqual(pauseSprite, Get<Image>("PauseButton").sprite.name);
        Assert.False(Get<SceneLoaded>("SceneLoaded").WasGamePlayedInThisSession);
        // Car points in prefs reach the collection controller unchanged.
        Assert.Equal(5, PlayerInfoPrefs.CarPointsCollected);
        Assert.Equal(5, Get<CarPartsCollectionController>("CarPartsCollection").carPointsCollected);
        // The logger wraps messages in rich-text colour tags.
        Assert.Equal("<color=green>ok</color>", DebugLogger.SuccessMessage("ok"));
        Assert.Equal("<color=red>no</color>", DebugLogger.ErrorMessage("no"));
        Assert.Equal("<color=blue>hm</color>", DebugLogger.InfoMessage("hm"));
    }
}
