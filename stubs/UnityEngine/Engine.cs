// Stand-in for the Unity engine (UnityEngine): only the members that the mod calls, doing plain
// work. The frame loop, input and text screen that the host drives are in Host.cs. Not the mod.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Empty in this stub; in Unity it keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (MonoBehaviour behaviour in Host.Behaviours)
            {
                if (behaviour is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
            this.name = name;
        }

        public string name;

        /// <summary>
        /// Unity forbids new on a MonoBehaviour and calls Awake at once. This stub instead
        /// constructs the component and only registers it with Host, whose next frame calls its
        /// Start.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            Host.Behaviours.Add(component);
            return component;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public class Logger
    {
        public LogType filterLogType = LogType.Log;

        public void Log(LogType logType, object message)
        {
            if (logType <= filterLogType)
            {
                Console.WriteLine(message);
            }
        }
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            unityLogger.Log(LogType.Log, message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x, y, width, height;
    }

    public struct Color
    {
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public float r, g, b, a;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            pixels = new Color[width * height];
        }

        private Color[] pixels;

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        public void Apply()
        {
        }
    }

    public class AudioClip : Object
    {
        public string name;
    }

    public class AudioSource
    {
        public AudioClip clip;
        public float volume = 1f;
        public float panStereo;
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false by itself when the clip
        /// ends.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// Unity's numbers, as mmpp.ini stores them.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Return = 13,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Insert = 277, Home, End,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Host.KeysDown.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return Host.KeysHeld.Contains(key);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text = string.Empty;
    }

    public class InputField
    {
        public string text = string.Empty;
    }
}
