// Stand-in for Unity's platform services (Time, Debug, Input, PlayerPrefs, Application) and the
// AndroidJavaObject bridge to the ad, poll and analytics plugins, which here only prints each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return Engine.FrameTime * timeScale; }
        }

        public static float time
        {
            get { return (float)now; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            // In this stub only the exception's type name and message are printed, while Unity
            // logs the whole exception with its stack trace.
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// Stand-in only: the key is down for the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
        }
    }

    /// <summary>
    /// Kept in a file: the path in PLAYERPREFS_PATH, else playerprefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> _data;
        static string _path;

        static Dictionary<string, string> Data
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
                if (_data == null || path != _path)
                {
                    _path = path;
                    _data = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return _data;
            }
        }

        static void Write(string key, string value)
        {
            if (key != null) Data[key] = value;
            // In this stub every set rewrites the whole file at once, unlike Unity, which keeps
            // changes in memory until PlayerPrefs.Save or quit.
            File.WriteAllLines(_path, Data.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.TryGetValue(key, out string s) && int.TryParse(s, out int v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Write(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Write(key, value);
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Write(null, null);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// The app id; the host sets it.
        /// </summary>
        public static string identifier = "";

        /// <summary>
        /// The host's `net on|off` sets it.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            // In this stub the URL is only printed, whereas Unity opens it.
            Console.WriteLine("[url] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[app] quit");
            Engine.quitRequested = true;
        }
    }

    /// <summary>
    /// Each Call prints one line: the Java class, the method and the fields set before it.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string _className;
        readonly List<string> _fields = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            // In this stub the constructor arguments are ignored and no Java object is made,
            // unlike Unity.
            _className = className;
        }

        public void Set<T>(string fieldName, T val)
        {
            _fields.Add(fieldName + "=" + val);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[android] " + _className + "." + methodName + string.Concat(_fields.Select(f => " " + f)));
        }
    }
}
