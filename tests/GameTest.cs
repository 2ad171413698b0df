/*
 * Sets up each game test and checks it afterwards. Every test gets its own temporary prefs file,
 * can start a local ranking server, and drives the game through Host commands and lookups by
 * object name. Tests run one at a time across the assembly, because the engine, the prefs and the
 * host are reached through static members that every test shares. Dispose stops the server,
 * deletes the prefs file and then fails the test if any engine log line reports an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh through the host's scenes, with its own prefs file.
public abstract class GameTest : IDisposable
{
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    private RankingServer server;
    protected string ServerUrl;

    protected GameTest()
    {
        PlayerPrefs.Load(prefsFile);
    }

    public void Dispose()
    {
        server?.Stop();
        File.Delete(prefsFile);
        Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception:"));
    }

    protected void StartServer()
    {
        // Port 0 makes the system pick a free loopback port, and the probe listener is stopped
        // before the server binds that same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new RankingServer(address);
        ServerUrl = "http://" + address;
    }

    protected void StopServer()
    {
        server.Stop();
    }

    // A new start of the program: what was saved is read again.
    protected void Launch()
    {
        PlayerPrefs.Save();
        PlayerPrefs.Load(prefsFile);
        Host.Start(ServerUrl);
    }

    protected void OpenMenu()
    {
        // With consent already in prefs, the policy window is skipped, and 2.1 seconds of game
        // time is enough for the Menu scene to load.
        PolicyController.HasPlayerAgreedToPolicyKeyInPrefs = true;
        Launch();
        Run("wait 2.1");
    }

    protected void OpenRace(int track, GameMode mode, string scene = "Game")
    {
        PlayerInfoPrefs.ChosenTrack = track;
        PlayerInfoPrefs.CurrentTrack = ((TrackInfo.TrackType)track).ToString();
        PlayerInfoPrefs.GameMode = mode.ToString();
        Launch();
        Application.LoadLevel(scene);
        Run("wait 0.1");
    }

    // From the countdown through every checkpoint to the finish, after that many seconds of race time.
    protected static void FinishRace(float seconds)
    {
        Run("wait 5.1", "wait " + seconds, "CheckPoint0 OnTriggerEnter Motorbike", "CheckPoint1 OnTriggerEnter Motorbike",
            "CheckPoint2 OnTriggerEnter Motorbike", "Finish OnTriggerEnter Motorbike");
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Run(command);
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;
    protected static bool Active(string name) => Host.Find(name).activeInHierarchy;

    protected static bool Shown(string panel)
    {
        var slide = Get<SlideAppearPanel>(panel);
        // Compares the slide target, not the current position, so a panel counts as shown as soon
        // as it starts moving in.
        return slide._panelSmothMovement.target == slide.PanelActivePosition;
    }
}
