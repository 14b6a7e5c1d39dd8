// Stand-in for UnityEngine's services and plain components: Time, Input, PlayerPrefs, Debug,
// Application, Handheld, ScreenCapture, Screen, Camera, audio, Animator, renderers, particles and
// scene loading. Sounds, logs, URLs, vibration and screenshots are printed through Host.Print;
// the rest only keep their values.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.time;
        public static int frameCount => Host.frameCount;
    }

    /// <summary>
    /// Only five keys exist here, with values 0 to 4. Unity's KeyCode has many more keys and gives
    /// Space the value 32.
    /// </summary>
    public enum KeyCode
    {
        None,
        Space,
        UpArrow,
        LeftArrow,
        RightArrow,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void Press(KeyCode key) => pressed.Add(key);
        internal static void Release(KeyCode key) => released.Add(key);

        // A press or release between frames shows as Down or Up during the next frame.
        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode key in pressed)
            {
                held.Add(key);
                down.Add(key);
            }
            foreach (KeyCode key in released)
            {
                held.Remove(key);
                up.Add(key);
            }
            pressed.Clear();
            released.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            down.Clear();
            up.Clear();
        }
    }

    // Kept in memory; the example reads and writes them as a key=value file.
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        /// <summary>
        /// Only ints are stored, and nothing reaches disk unless the host writes it. Unity's
        /// PlayerPrefs also keeps floats and strings and persists them itself.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print("log: " + message);
        public static void LogError(object message) => Host.Print("error: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Host.Print("url: " + url);
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.Print("vibrate");
    }

    public static class ScreenCapture
    {
        // A blank 1x1 PNG stands for the screen.
        static readonly byte[] blank =
        {
            137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0,
            31, 21, 196, 137, 0, 0, 0, 11, 73, 68, 65, 84, 120, 156, 99, 96, 0, 2, 0, 0, 5, 0, 1, 122, 94, 171,
            63, 0, 0, 0, 0, 73, 69, 78, 68, 174, 66, 96, 130,
        };

        public static void CaptureScreenshot(string filename)
        {
            // The fixed image is written at once, whereas Unity writes the rendered frame at the
            // end of the current frame.
            File.WriteAllBytes(filename, blank);
            Host.Print("screenshot: " + filename);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (!mute)
            {
                Host.Print("music: " + clip.name);
            }
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (!mute)
            {
                Host.Print("sound: " + oneShot.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        public bool useWorldSpace = true;
        public float startWidth;
        public float endWidth;

        public void SetVertexCount(int count) => positions = new Vector3[count];
        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets a flag that nothing clears and emits nothing. In Unity, isPlaying turns
        /// false once a non-looping system has finished.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loading stops at 0.9 until activation is allowed; the next frame then swaps the scene.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            if (Host.Builder(sceneName) == null)
            {
                return op;
            }
            op.progress = 0.9f;
            Host.loading = op;
            return op;
        }
    }
}
