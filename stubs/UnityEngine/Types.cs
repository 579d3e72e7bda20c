// Stand-in for the rest of the Unity engine that the scripts call: math types, time, input, the application,
// logging, PlayerPrefs, Resources, audio, physics messages' arguments, IMGUI and scene management. What the
// phone would show (a link, a sound, quitting) is printed as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Ray { }
    public struct RaycastHit { }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A plain field the host sets in this stub; in Unity deltaTime is a read-only property.
        /// </summary>
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Engine.keyUp == key; }
        /// <summary>
        /// Only button 0 can read as pressed in this stub, unlike Unity, which reports any mouse
        /// button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static void LoadLevel(int index) { Engine.pendingLoad = index; }
        public static void LoadLevel(string name) { Engine.pendingLoad = name; }
        public static int loadedLevel { get { return Engine.sceneIndex; } }
        /// <summary>
        /// Always Android in this stub, whatever the host runs on, unlike Unity, which reports the
        /// actual platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit()
        {
            Debug.Log("Quit");
            PlayerPrefs.Save();
            Engine.quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in memory; written to one file in the program's output folder by Save, read back on
    /// first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string file { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

        internal static Dictionary<string, object> All
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')))
                        prefs[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : p[2];
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return All.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { All[key] = value; }
        public static string GetString(string key) { return All.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { All[key] = value; }
        public static bool HasKey(string key) { return All.ContainsKey(key); }
        public static void DeleteAll() { prefs = new Dictionary<string, object>(); }
        public static void Save() { File.WriteAllLines(file, All.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value)); }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>A Sprite named after the file when Resources/PATH.png lies in the output folder.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Only sprites are ever found in this stub and any other type gives null, unlike
            // Unity, which loads any asset type.
            if (typeof(T) != typeof(Sprite) || !File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            return new Sprite { name = Path.GetFileName(path) } as T;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("PlayOneShot " + (clip == null ? "null" : clip.name)); }
    }

    public class Camera : Behaviour { }
    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public Collision(GameObject other) { gameObject = other; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public enum TextAnchor { UpperRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin { public GUIStyle button = new GUIStyle(); }

    /// <summary>Records what OnGUI draws for the host's look; a button answers true in the frame after
    /// the host pressed its label (line breaks read as spaces).</summary>
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static void Label(Rect position, string text) { Engine.guiShown.Add("label \"" + text + "\""); }
        /// <summary>
        /// The style is ignored in this stub, unlike Unity, which draws the label with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
        public static bool Button(Rect position, string text)
        {
            string label = text.Replace("\n", " ");
            Engine.guiShown.Add("button \"" + label + "\"");
            return Engine.guiPressed == label;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex }; }
    }
}
