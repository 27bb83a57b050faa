// Stand-in for the Unity engine (UnityEngine): Application, Screen, Debug, Resources, Texture2D, PlayerPrefs, SceneManager and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor }

    public enum SystemLanguage { English, Korean, Japanese, Chinese, ChineseSimplified, ChineseTraditional }

    public static class Application {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate;
        public static string identifier = "com.dogdog.game";
    }

    public static class Screen {
        /// <summary>
        /// These sizes are fixed here, whatever the display, while Unity reports the real screen
        /// size. That is why FieldTests expects every shared capture to be 960x640.
        /// </summary>
        public const int width = 960, height = 640;
    }

    public static class Debug {
        // stderr, so the host's own output stays clean
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class TextAsset : Object {
        public string text;
    }

    public static class Resources {
        public static T Load<T>(string path) where T : Object {
            // Only a .txt file in the Resources folder beside the program loads, and only as a
            // TextAsset. Any other T gives null in this stub, unlike Unity, which loads every
            // asset type.
            var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(f) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) } as T : null;
        }
    }

    public enum TextureFormat { RGB24 }

    // blank pixels
    public class Texture2D : Object {
        public int width, height;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width;
            this.height = height;
        }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    // a text file of "key<TAB>value" lines: path from PLAYERPREFS, else PlayerPrefs.txt in the working folder
    public static class PlayerPrefs {
        static Dictionary<string, string> d;
        static string Where => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, string> D => d ??= File.Exists(Where) ? File.ReadAllLines(Where).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new();

        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetInt(string key, int value) => D[key] = value.ToString();
        public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => D[key] = value;
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteKey(string key) => D.Remove(key);
        public static void DeleteAll() => D.Clear();
        public static void Save() => File.WriteAllLines(Where, D.Select(p => p.Key + "\t" + p.Value));
    }

    // answers success at once; records "progress ID 100" and "score BOARD 5"
    public static class Social {
        public static List<string> Reports = new();
        public static LocalUser localUser = new();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Reports.Add($"progress {achievementID} {progress}");
            callback?.Invoke(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Reports.Add($"score {board} {score}");
            callback?.Invoke(true);
        }
    }

    public class LocalUser {
        public bool authenticated;
        public void Authenticate(Action<bool> callback) {
            authenticated = true;
            callback?.Invoke(true);
        }
    }
}

namespace UnityEngine.SceneManagement {
    // the host reads and clears RequestedScene
    public static class SceneManager {
        public static string RequestedScene;
        /// <summary>
        /// This only records the name. Unity replaces the current scene with the named one, which
        /// here is left to the host.
        /// </summary>
        public static void LoadScene(string sceneName) => RequestedScene = sceneName;
    }
}
