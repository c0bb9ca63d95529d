// Stand-in for the Unity engine: what a player would see and hear, and the devices. Nothing is
// rendered or played: these keep their values, print each sound that starts, and read the devices
// that the host plugs (see Engine). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasRenderer : Component
    {
        Color color = Color.white;
        float alpha = 1;

        public void SetColor(Color value) { color = value; }
        public Color GetColor() => color;
        public void SetAlpha(float value) { alpha = value; }
        public float GetAlpha() => alpha;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera.</summary>
        public static Camera main => (Camera)FindObjectOfType(typeof(Camera));

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    /// <summary>A sound's samples; one no one recorded is silent. Placeholders last 1 s.</summary>
    public class AudioClip : Object
    {
        internal readonly List<float> data = new List<float>();
        internal int position;
        public int samples = 44100;
        public int frequency = 44100;

        public float length => samples / (float)frequency;

        /// <summary>Copies data.Length samples from offsetSamples on, wrapping round the clip.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++)
            {
                int k = (offsetSamples + i) % samples;
                data[i] = k < this.data.Count ? this.data[k] : 0;
            }
            return true;
        }

        internal void Write(float sample)
        {
            if (position < data.Count) data[position] = sample;
            else data.Add(sample);
            position = (position + 1) % samples;
        }
    }

    /// <summary>Prints "sound: clip name" for each sound that starts at a volume above 0.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            PlayOneShot(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip sound)
        {
            if (sound != null && volume > 0) Console.WriteLine("sound: " + sound.name);
        }
    }

    /// <summary>The microphones the host plugged; a recording fills with the samples the host feeds.</summary>
    public static class Microphone
    {
        internal static readonly Dictionary<string, AudioClip> recordings = new Dictionary<string, AudioClip>();

        public static string[] devices => Engine.microphones.ToArray();

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            var clip = new AudioClip { name = deviceName, samples = lengthSec * frequency, frequency = frequency };
            recordings[deviceName ?? devices[0]] = clip;
            return clip;
        }

        public static void End(string deviceName) { recordings.Remove(deviceName ?? devices[0]); }

        /// <summary>The samples written so far, wrapping round the clip; 0 when not recording.</summary>
        public static int GetPosition(string deviceName) =>
            devices.Length > 0 && recordings.TryGetValue(deviceName ?? devices[0], out var clip) ? clip.position : 0;
    }

    /// <summary>Plays only when the host has plugged a camera; its image is a uniform grey level.</summary>
    public class WebCamTexture : Object
    {
        public WebCamTexture(int requestedWidth, int requestedHeight) { }

        public bool isPlaying { get; private set; }
        public int width => 640;
        public int height => 480;

        public void Play() { isPlaying = Engine.webcamGrey != null; }
        public void Stop() { isPlaying = false; }

        public Color GetPixel(int x, int y)
        {
            float grey = Engine.webcamGrey ?? 0;
            return new Color(grey, grey, grey);
        }
    }

    /// <summary>Keys by Unity's names, the mouse and the gamepad stick, as the host sets them for the frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static Vector2 mouseDelta, stick;

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown => down.Count > 0 || mouseDown;

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static string[] GetJoystickNames() => Engine.gamepads.ToArray();

        /// <summary>"Mouse X"/"Mouse Y": the pointer's movement this frame in pixels x 0.1; "Horizontal"/"Vertical": the stick.</summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return mouseDelta.x * 0.1f;
                case "Mouse Y": return mouseDelta.y * 0.1f;
                case "Horizontal": return stick.x;
                case "Vertical": return stick.y;
                default: return 0;
            }
        }
    }

    /// <summary>Frames of 1/60 s.</summary>
    public static class Time
    {
        public static float deltaTime => 1 / 60f;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Keeps each line drawn with its colour.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to, color)); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame when the game asks; at once when the host does.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
