// The game's start: plays Unity's part on the engine stand-in. It loads scene 0, runs frames of 1/30 s and
// carries out a player's commands: `<object> <method> [<object>]`, `set <object> <value>`, `wait <seconds>`.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 30;
    private static int shownLogLines;

    public static void Main(string[] args)
    {
        PlayerPrefs.Load(Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? "playerprefs.json");
        Start(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("RANKING_SERVER_URL"));
        Console.Write(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.Write(Screen());
        }
        PlayerPrefs.Save();
    }

    public static void Start(string rankingServerUrl)
    {
        Engine.Reset();
        shownLogLines = 0;
        Scenes.RankingServerUrl = rankingServerUrl;
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Step(FrameTime);
    }

    public static void Run(string command)
    {
        var words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "wait")
        {
            var frames = Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime);
            for (var i = 0; i < frames; i++)
                Engine.Step(FrameTime);
            return;
        }
        if (words[0] == "set")
            Set(Find(words[1]), words.Length > 2 ? words[2] : "");
        else
            Send(Find(words[0]), words[1], words.Length > 2 ? Find(words[2]) : null);
        Engine.Step(FrameTime);
    }

    // The live object of that name, an active one first.
    public static GameObject Find(string name)
    {
        return Engine.Objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name)
            ?? throw new ArgumentException("No object named " + name);
    }

    // As a button's click or a trigger would: the button's listeners run, then the message goes to the object,
    // with the other object, or its Collider where the method takes one.
    private static void Send(GameObject target, string method, GameObject other)
    {
        var info = target.GetComponents<MonoBehaviour>().Select(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(m => m != null);
        var takesCollider = info != null && info.GetParameters().FirstOrDefault()?.ParameterType == typeof(Collider);
        target.GetComponent<Button>()?.onClick.Invoke();
        target.SendMessage(method, other != null && takesCollider ? other.GetComponent<Collider>() : other);
    }

    private static void Set(GameObject target, string value)
    {
        var text = target.GetComponent<Text>();
        if (text != null)
            text.text = value;
        var slider = target.GetComponent<Slider>();
        if (slider != null)
            slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        var toggle = target.GetComponent<Toggle>();
        if (toggle != null)
            toggle.isOn = bool.Parse(value);
    }

    // The new log lines, the loaded scene and every active Text.
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var line in Engine.Log.Skip(shownLogLines))
            screen.AppendLine("log: " + line);
        shownLogLines = Engine.Log.Count;
        screen.AppendLine("scene: " + Application.loadedLevelName);
        foreach (var text in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()).Where(t => t.enabled))
            screen.AppendLine(text.name + ": " + text.text);
        return screen.ToString();
    }
}
