// Stands in for the Unity engine: Time, Application, Debug, PlayerPrefs, Resources, TextAsset,
// WWW, SerializeField and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2, IPhonePlayer = 8, Android = 11
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static int targetFrameRate { get; set; } = -1;

        // Host-readable: set by Quit and OpenURL.
        public static bool isQuit { get; internal set; }
        public static string lastURL { get; internal set; }

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        /// <summary>
        /// Only records the call in isQuit for the host to read; Unity closes the running player.
        /// </summary>
        public static void Quit() { isQuit = true; }
        /// <summary>
        /// Only stores the address in lastURL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { lastURL = url; }
    }

    // Silent unless EngineHost.Verbose.
    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }

        static void Write(string prefix, object message)
        {
            if (EngineHost.Verbose) Console.WriteLine(prefix + message);
        }
    }

    // Kept in the file named by GAME_PREFS_FILE (default PlayerPrefs.txt in the working folder),
    // one "key<TAB>type+value" a line, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_LoadedPath;

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
                return string.IsNullOrEmpty(p) ? "PlayerPrefs.txt" : p;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values != null && path == s_LoadedPath) return s_Values;
                s_Values = new Dictionary<string, string>();
                s_LoadedPath = path;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                }
                return s_Values;
            }
        }

        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }

        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Values) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            string dir = Path.GetDirectoryName(Path.GetFullPath(s_LoadedPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(s_LoadedPath, sb.ToString(), new UTF8Encoding(false));
        }

        static void Set(string key, string typedValue) { Values[key] = typedValue; }

        static string Get(string key, char type)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    // Text assets come from Resources/<path>.txt beside the binaries; any other type of asset is
    // art, and a blank placeholder of that type stands in for it.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string name = Path.GetFileName(path);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if ((systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) && File.Exists(file))
                return new TextAsset(File.ReadAllText(file)) { name = name };
            if (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            if (systemTypeInstance == typeof(GameObject)) return new GameObject(name, false);
            // A type other than text always yields a blank placeholder, even when no asset lies at
            // the path; Unity returns null for an asset it cannot find.
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
            placeholder.name = name;
            return placeholder;
        }
    }

    // A real HTTP GET, run in the background.
    public class WWW
    {
        static readonly HttpClient s_Client = new HttpClient();
        readonly Task<byte[]> m_Task;
        readonly float m_StartTime = Time.time;
        readonly DateTime m_StartReal = DateTime.UtcNow;

        public WWW(string url)
        {
            m_Task = Task.Run(() => s_Client.GetByteArrayAsync(url));
        }

        // Host frames run far faster than real time: a poll lets the pending request have as much
        // real time as game time has passed since it started, as in the player.
        public bool isDone
        {
            get
            {
                double lag = (Time.time - m_StartTime) - (DateTime.UtcNow - m_StartReal).TotalSeconds;
                if (lag > 0) ((IAsyncResult)m_Task).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(lag));
                return m_Task.IsCompleted;
            }
        }

        public string error
        {
            get
            {
                if (!m_Task.IsCompleted || m_Task.Status == TaskStatus.RanToCompletion) return null;
                Exception e = m_Task.Exception == null ? null : m_Task.Exception.GetBaseException();
                return e == null ? "canceled" : e.Message;
            }
        }

        public string text { get { return m_Task.Status == TaskStatus.RanToCompletion ? Encoding.UTF8.GetString(m_Task.Result) : ""; } }
    }

    // Marks a non-public field the inspector shows (read by the host's inspector rule).
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public static class Handheld
    {
        /// <summary>
        /// Empty here; Unity vibrates the device on handheld platforms.
        /// </summary>
        public static void Vibrate() { }
    }
}
