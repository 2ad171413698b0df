// Stand-in for the Unity engine: the frame loop that the host and the tests call, scenes, time, prefs, input
// and physics queries, with no renderer.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public Object Owner;
            public string Method;
            public IEnumerator Routine;
            public float Due;
            public float Rate;
        }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Log = new List<string>();
        internal static readonly List<Timer> timers = new List<Timer>();
        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        private static int? levelToLoad;

        // Runs one frame of dt seconds: Start, FixedUpdate, Update, LateUpdate, then due invokes, coroutines
        // and delayed destroys, posted callbacks and a pending scene load.
        public static void Step(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // FixedUpdate runs once per Step with the frame's dt, where Unity runs it zero or more
            // times per frame at a fixed step of 0.02 seconds by default.
            foreach (var phase in new[] { "FixedUpdate", "Update", "LateUpdate" })
            {
                StartNew();
                foreach (var behaviour in Behaviours().Where(b => b.started))
                {
                    if (behaviour.isActiveAndEnabled)
                        Call(behaviour, phase, new object[0]);
                }
            }
            foreach (var timer in timers.Where(t => t.Due <= Time.time).ToList())
            {
                if (!timers.Contains(timer))
                    continue;
                if (!timer.Owner || timer.Rate < 0)
                    timers.Remove(timer);
                if (!timer.Owner)
                    continue;
                timer.Due += timer.Rate;
                if (timer.Routine != null)
                    Resume((MonoBehaviour)timer.Owner, timer.Routine);
                else if (timer.Method != null)
                    Call(timer.Owner, timer.Method, new object[0]);
                else
                    timer.Owner.DestroyNow();
                StartNew();
            }
            while (posted.TryDequeue(out var action))
                Run(action);
            Input.down.Clear();
            if (levelToLoad != null)
                LoadNow();
        }

        public static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        // Clears the world for a new start of the game: objects, timers, time and input.
        public static void Reset()
        {
            foreach (var gameObject in Objects.ToList())
                gameObject.DestroyNow();
            timers.Clear();
            Log.Clear();
            levelToLoad = null;
            Time.time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Input.Clear();
        }

        internal static void Later(Object owner, string method, float time, float rate)
        {
            timers.Add(new Timer { Owner = owner, Method = method, Due = Time.time + time, Rate = rate });
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy || !Run(() => routine.MoveNext()))
                return;
            var wait = routine.Current as WaitForSeconds;
            // Any yield but WaitForSeconds waits one short tick here; a yielded IEnumerator is not
            // run, where Unity runs it and waits for it to finish. With timeScale 0, Time.time
            // stops, so even a yield of null never comes due, though Unity resumes it every frame.
            timers.Add(new Timer { Owner = owner, Routine = routine, Due = Time.time + (wait?.seconds ?? 0.0001f), Rate = -1 });
        }

        internal static void LoadLevel(int index)
        {
            levelToLoad = index;
        }

        private static void LoadNow()
        {
            var index = levelToLoad.Value;
            levelToLoad = null;
            foreach (var gameObject in Objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                gameObject.DestroyNow();
            SceneManager.BuildList[index].Value();
            Application.loadedLevelName = SceneManager.BuildList[index].Key;
            foreach (var behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
                Call(behaviour, "OnLevelWasLoaded", new object[] { index });
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
        }

        private static void StartNew()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.isActiveAndEnabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start", new object[0]);
            }
        }

        // Calls a script's message method, private ones too, as Unity does; an exception is logged, not thrown.
        internal static bool Call(Object target, string method, object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (info != null)
                {
                    Run(() => info.Invoke(target, args));
                    return true;
                }
            }
            return false;
        }

        private static bool Run(Func<bool> action)
        {
            var result = false;
            Run(() => { result = action(); });
            return result;
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.Log(error.GetType().Name + ": " + error.Message);
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages only go into Engine.Log, not to a console or log file as in Unity.
            Engine.Log.Add(message?.ToString());
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static string lastOpenedURL;

        public static void LoadLevel(int index)
        {
            Engine.LoadLevel(index);
        }

        public static void LoadLevel(string name)
        {
            // An unknown name gives index -1, so LoadNow throws ArgumentOutOfRangeException out of
            // Step, where Unity logs an error instead.
            Engine.LoadLevel(SceneManager.BuildList.FindIndex(scene => scene.Key == name));
        }

        public static void OpenURL(string url)
        {
            // Only records and logs the URL; Unity opens it in the browser.
            lastOpenedURL = url;
            Debug.Log("Opening URL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();
        private static string filePath;

        // Not Unity's: chooses the file that Save writes and reads what an earlier start saved there.
        public static void Load(string path)
        {
            filePath = path;
            values = new Dictionary<string, object>();
            if (!File.Exists(path))
                return;
            foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
            {
                var value = pair.Value.Substring(2);
                values[pair.Key] = pair.Value[0] == 'i' ? int.Parse(value, CultureInfo.InvariantCulture)
                    : pair.Value[0] == 'f' ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
            }
        }

        /// <summary>
        /// Writes only after Load has chosen a file, and only when called, whereas Unity also saves
        /// prefs on its own when the application quits.
        /// </summary>
        public static void Save()
        {
            if (filePath == null)
                return;
            var text = values.ToDictionary(p => p.Key, p => (p.Value is int ? "i:" : p.Value is float ? "f:" : "s:")
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            File.WriteAllText(filePath, JsonSerializer.Serialize(text));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum KeyCode
    {
        E = 101,
        F = 102
    }

    // Input that the host or a test sets: axes, buttons and held keys; a key counts as down on its first frame.
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> buttons = new HashSet<string>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// Unknown axes and buttons give 0 and false here, and a set axis holds its value; Unity
        /// throws for a name not set up in the input manager and smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool held)
        {
            if (held)
                buttons.Add(buttonName);
            else
                buttons.Remove(buttonName);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && keys.Add(key))
                down.Add(key);
            if (!held)
                keys.Remove(key);
        }

        internal static void Clear()
        {
            axes.Clear();
            buttons.Clear();
            keys.Clear();
            down.Clear();
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // Each collider is a sphere of radius 0.5 around its transform; the nearest one the ray meets counts.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var collider in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()))
            {
                var toCenter = collider.transform.position - ray.origin;
                var along = Vector3.Dot(toCenter, ray.direction);
                var miss = (toCenter - ray.direction * along).sqrMagnitude;
                var distance = along - Mathf.Sqrt(Mathf.Max(0, 0.25f - miss));
                if (miss <= 0.25f && along >= 0 && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 unless set; Unity reports the real screen or window width.
        /// </summary>
        public static int width = 1280;
    }

    public static class TouchScreenKeyboard
    {
        public static bool visible;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The build list: each scene's name and the builder that the host registers for it, by index.
    public static class SceneManager
    {
        public static readonly List<KeyValuePair<string, Action>> BuildList = new List<KeyValuePair<string, Action>>();
    }
}
