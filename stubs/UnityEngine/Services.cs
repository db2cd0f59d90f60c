// Stand-in for Unity's services (not Unity itself): Time, Random with a seed, Debug to stderr,
// PlayerPrefs kept in a file, Resources from src/Resources, Application, Input fed by the host,
// Camera, Physics2D over BoxCollider2D, TouchScreenKeyboard and WWW over HTTP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeSinceLevelLoad, timeScale = 1f;
        static double total, sinceLoad;
        internal static void Advance(double dt)
        {
            deltaTime = (float)(dt * timeScale); total += dt * timeScale; sinceLoad += dt * timeScale;
            time = (float)Math.Round(total, 6); timeSinceLevelLoad = (float)Math.Round(sinceLoad, 6);
        }
        internal static void LevelLoaded() { sinceLoad = timeSinceLevelLoad = 0; }
        internal static void Reset() { total = 0; time = deltaTime = 0; LevelLoaded(); timeScale = 1f; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random(0);
        public static int seed { set { rng = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Because NextDouble stays below 1, this float Range never returns max, whereas Unity's
        /// float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    /// <summary>Kept in a file: UNITY_PREFS names it, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        public static string FilePath = Environment.GetEnvironmentVariable("UNITY_PREFS") ?? "playerprefs.txt";

        static Dictionary<string, string> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) data[line.Substring(0, i)] = System.Text.RegularExpressions.Regex.Replace(line.Substring(i + 1), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
                    }
                return data;
            }
        }
        /// <summary>Forgets what was read, so the file is read again (a new run).</summary>
        public static void Reload() { data = null; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static int GetInt(string key, int def = 0) { return Data.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : def; }
        public static float GetFloat(string key, float def = 0) { return Data.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : def; }
        public static string GetString(string key, string def = "") { return Data.TryGetValue(key, out var v) ? v : def; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        /// <summary>
        /// Each Set and DeleteKey rewrites the whole file at once, while Unity keeps changes in
        /// memory until Save or quit.
        /// </summary>
        static void Set(string key, string value) { Data[key] = value; Save(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Data.Select(p => p.Key + "\t" + p.Value.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r")));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>The folder of the game's resources (src/Resources, copied beside the build).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        static Object LoadFile(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (file.EndsWith(".txt") && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (file.EndsWith(".png"))
            {
                var b = File.ReadAllBytes(file);
                // Width and height come from the PNG header's big-endian fields. No pixels are
                // read, unlike Unity, which decodes the image.
                int w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                var tex = new Texture2D(w, h) { name = name };
                if (type == typeof(Texture2D) || type == typeof(Texture)) return tex;
                if (type.IsAssignableFrom(typeof(Sprite))) return Sprite.Create(tex, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
            }
            return null;
        }
        public static Object Load(string path, Type type)
        {
            string baseName = Path.Combine(Root, path);
            // Only .txt and .png files are looked for, and any other asset gives null, while Unity
            // loads many asset kinds.
            foreach (var ext in new[] { ".txt", ".png" })
                if (File.Exists(baseName + ext)) return LoadFile(baseName + ext, type);
            return null;
        }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => LoadFile(f, type)).Where(o => o != null).ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>Loads the scene at the end of the frame, as the engine does.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void Quit() { Engine.Say("app", "quit"); Engine.QuitRequested = true; }
        public static void OpenURL(string url) { Engine.Say("app", "open " + url); }
    }

    public enum KeyCode { None, Escape, Return, Backspace, Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static string inputString = string.Empty;
        public static int touchCount { get { return Engine.touches.Count; } }
        public static Touch GetTouch(int i) { return Engine.touches[i]; }
        public static bool GetKey(KeyCode k) { return Engine.keysHeld.Contains(k); }
        /// <summary>
        /// GetKeyDown is true for every frame the key is held, the same as GetKey, whereas Unity
        /// gives true only in the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) { return Engine.keysHeld.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return Engine.keysUp.Contains(k); }
    }

    /// <summary>An orthographic camera whose screen points are world points.</summary>
    public class Camera : Behaviour
    {
        internal static Camera main_;
        /// <summary>
        /// If no camera exists, main creates one here, whereas Unity returns null when no camera is
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get { return main_ ?? (main_ = new Camera()); } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// A collider other than BoxCollider2D contains no point in this stub, while Unity tests
        /// each collider's own shape.
        /// </summary>
        internal virtual bool Contains(Vector2 p) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1), offset;
        /// <summary>
        /// The box here ignores the object's rotation, unlike Unity's BoxCollider2D.
        /// </summary>
        internal override bool Contains(Vector2 p)
        {
            var s = transform.lossyScale; var c = transform.position;
            float hw = Math.Abs(size.x * s.x) / 2, hh = Math.Abs(size.y * s.y) / 2;
            float cx = c.x + offset.x * s.x, cy = c.y + offset.y * s.y;
            return p.x >= cx - hw && p.x <= cx + hw && p.y >= cy - hh && p.y <= cy + hh;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 p)
        {
            foreach (var go in Engine.objects.ToArray().Reverse())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.GetComponents<Collider2D>())
                        if (c.enabled && c.Contains(p)) return c;
            return null;
        }
        /// <summary>
        /// Direction is ignored, and only the origin point is tested, unlike Unity, which casts
        /// along the ray.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D { collider = OverlapPoint(origin) }; }
    }

    /// <summary>The phone's on-screen text keyboard; the host types into the open one.</summary>
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard current;
        public static bool hideInput;
        public string text;
        public bool done;
        public bool active { get { return current == this && !done; } set { if (!value && current == this) current = null; } }
        public static bool visible { get { return current != null && !current.done; } }
        public static TouchScreenKeyboard Open(string text)
        {
            Engine.Say("keyboard", "open: " + text);
            return current = new TouchScreenKeyboard { text = text };
        }
        /// <summary>The open keyboard, if any (the host types into it).</summary>
        public static TouchScreenKeyboard Current { get { return visible ? current : null; } }
        public void Close() { done = true; current = null; Engine.Say("keyboard", "closed: " + text); }
    }

    /// <summary>An HTTP request run in the background; http_proxy (or Proxy) points it at a local
    /// server. The host's frames run faster than real time, so isDone waits for the reply.</summary>
    public class WWW : IDisposable
    {
        /// <summary>The proxy of every request, e.g. http://127.0.0.1:8088; read from http_proxy, tests set it.</summary>
        public static string Proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
        static HttpClient client;
        static string clientProxy;
        readonly Task task;
        public string text, error;
        public bool isDone { get { task.Wait(); return true; } }
        public string data { get { return text; } }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Hashtable headers)
        {
            var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) req.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (DictionaryEntry h in headers)
                    if ((string)h.Key == "Content-Length") continue; // HttpClient counts the bytes itself
                    else if (!req.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value) && req.Content != null)
                        req.Content.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
            if (client == null || clientProxy != Proxy)
            {
                clientProxy = Proxy;
                var handler = new HttpClientHandler();
                if (!string.IsNullOrEmpty(Proxy)) handler.Proxy = new System.Net.WebProxy(Proxy);
                client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
            }
            var http = client;
            task = Task.Run(async () =>
            {
                try
                {
                    var res = await http.SendAsync(req);
                    text = await res.Content.ReadAsStringAsync();
                    if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; text = ""; }
            });
        }
        public void Dispose() { }
    }
}
