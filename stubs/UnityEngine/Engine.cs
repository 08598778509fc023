// Stand-in for the Unity engine: the frame loop, levels, time, input, camera, random numbers, player prefs and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The host's handle on the stand-in: it registers the levels, boots one and runs frames.
public static class Engine {
    internal class Routine {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public double due;
    }

    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<MonoBehaviour> fresh = new List<MonoBehaviour>();
    internal static List<Routine> routines = new List<Routine>();
    internal static List<(Object obj, double due)> doomed = new List<(Object, double)>();
    internal static (string name, Action build)[] levels;
    internal static int pending = -1;
    internal static double now;

    public static void Register(params (string name, Action build)[] levelsInOrder) => levels = levelsInOrder;

    // Drops everything, kept objects too, and loads the level at once.
    public static void Boot(int level) {
        foreach (GameObject g in objects.ToArray())
            Kill(g);
        fresh.Clear();
        routines.Clear();
        doomed.Clear();
        now = 0;
        pending = level;
        Load();
    }

    public static void Frame() {
        now += Time.deltaTime;
        MonoBehaviour[] born = fresh.Where(b => b && objects.Contains(b.gameObject)).ToArray();
        fresh.Clear();
        // Awake runs here, on the first frame after the component was added and just before Start,
        // unlike Unity, which calls Awake inside AddComponent.
        foreach (MonoBehaviour b in born)
            Call(b, "Awake");
        foreach (MonoBehaviour b in born) {
            Call(b, "Start");
            b.started = true;
        }
        Each("Update");
        foreach (Routine routine in routines.ToArray()) {
            if (routine.due <= now + 1e-6)
                Resume(routine);
        }
        Physics();
        Each("OnGUI");
        foreach (var d in doomed.ToArray()) {
            if (d.due <= now + 1e-6) {
                doomed.Remove(d);
                Kill(d.obj);
            }
        }
        if (pending >= 0)
            Load();
    }

    internal static void Resume(Routine routine) {
        routines.Remove(routine);
        if (!routine.owner || !routine.steps.MoveNext())
            return;
        WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
        routine.due = now + (wait == null ? 0 : wait.seconds);
        routines.Add(routine);
    }

    static void Load() {
        foreach (GameObject g in objects.ToArray()) {
            if (g.transform.parent == null && !g.kept)
                Kill(g);
        }
        Application.loadedLevel = pending;
        levels[pending].build();
        pending = -1;
    }

    static void Kill(Object obj) {
        obj.destroyed = true;
        GameObject g = obj as GameObject;
        // A destroyed component stays in its object's list, so GetComponent can still return it,
        // unlike Unity, which removes it.
        if (g == null)
            return;
        foreach (Component part in g.components)
            part.destroyed = true;
        foreach (Transform child in g.transform.children)
            Kill(child.gameObject);
        objects.Remove(g);
    }

    static void Each(string method) {
        foreach (GameObject g in objects.ToArray()) {
            if (g.activeSelf)
                Send(g, method);
        }
    }

    static void Send(GameObject g, string method, params object[] args) {
        foreach (Component part in g.components.ToArray()) {
            // Enabled is not checked here, so a disabled script still gets Update and OnGUI,
            // unlike Unity, which skips them.
            if (part is MonoBehaviour b && b.started && b)
                Call(b, method, args);
        }
    }

    static void Call(MonoBehaviour b, string method, params object[] args) {
        MethodInfo info = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (info != null)
            info.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // Gravity for non-kinematic bodies, then OnTriggerStay2D to both sides of every overlapping pair of boxes.
    static void Physics() {
        foreach (GameObject g in objects) {
            Rigidbody2D body = g.GetComponent<Rigidbody2D>();
            if (g.activeSelf && body != null && !body.isKinematic) {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                g.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
            }
        }
        GameObject[] solid = objects.Where(g => g.activeSelf).ToArray();
        for (int i = 0; i < solid.Length; i++) {
            for (int j = i + 1; j < solid.Length; j++) {
                Collider2D a = Box(solid[i]), b = Box(solid[j]);
                if (a == null || b == null || !Overlap(a, b))
                    continue;
                Send(solid[i], "OnTriggerStay2D", b);
                Send(solid[j], "OnTriggerStay2D", a);
            }
        }
    }

    static Collider2D Box(GameObject g) => g.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled);

    static bool Overlap(Collider2D a, Collider2D b) {
        Vector3 p = a.transform.position, q = b.transform.position;
        return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
    }
}

public static class Application {
    public static int loadedLevel { get; internal set; }
    public static bool isLoadingLevel => Engine.pending >= 0;

    public static void LoadLevel(int index) => Engine.pending = index;

    public static void LoadLevel(string name) => LoadLevel(Array.FindIndex(Engine.levels, level => level.name == name));
}

public static class Time {
    /// <summary>
    /// Every frame lasts exactly 1/60 s in this stub, unlike Unity, where deltaTime is the measured
    /// length of the last frame.
    /// </summary>
    public static float deltaTime => 1f / 60;
}

public enum KeyCode { R }

// The host sets the mouse position, the held buttons and the keys pressed this frame.
public static class Input {
    public static Vector3 mousePosition;
    public static bool[] mouseButtons = new bool[3];
    public static List<KeyCode> keysDown = new List<KeyCode>();

    public static bool GetMouseButton(int button) => mouseButtons[button];

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

// Orthographic, size 5, on a 1280x720 screen: 72 pixels a world unit.
public class Camera : Behaviour {
    /// <summary>
    /// This gives the first Camera on an active object, unlike Unity, which picks an enabled camera
    /// tagged MainCamera.
    /// </summary>
    public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

    public Vector3 ScreenToWorldPoint(Vector3 position) {
        Vector3 eye = transform.position;
        return new Vector3(eye.x + (position.x - 640) / 72, eye.y + (position.y - 360) / 72, eye.z + position.z);
    }
}

public class WaitForSeconds {
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Random {
    static System.Random numbers = new System.Random();

    public static int Range(int min, int max) => numbers.Next(min, max);

    public static float Range(float min, float max) => min + (max - min) * numbers.Next(1000001) / 1000000f;
}

// Kept in memory; Save writes a small text file that is read back on first use.
public static class PlayerPrefs {
    static string file = "PlayerPrefs.txt";
    static Dictionary<string, int> prefs;

    public static string path {
        get => file;
        set { file = value; prefs = null; }
    }

    static Dictionary<string, int> All() {
        if (prefs == null) {
            prefs = new Dictionary<string, int>();
            if (File.Exists(file)) {
                foreach (string line in File.ReadAllLines(file)) {
                    string[] pair = line.Split('=');
                    prefs[pair[0]] = int.Parse(pair[1]);
                }
            }
        }
        return prefs;
    }

    public static int GetInt(string key) => All().TryGetValue(key, out int value) ? value : 0;

    public static void SetInt(string key, int value) => All()[key] = value;

    public static bool HasKey(string key) => All().ContainsKey(key);

    public static void Save() => File.WriteAllLines(file, All().Select(pair => pair.Key + "=" + pair.Value));
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}
