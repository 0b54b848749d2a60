// Stand-in for the Unity engine: PlayerPrefs kept in memory and saved to a text file
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool loaded;

        /// <summary>
        /// Values persist in a tab-separated text file under Application.persistentDataPath, unlike
        /// Unity, which uses the registry on Windows and a platform preferences file elsewhere.
        /// </summary>
        internal static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static void EnsureLoaded()
        {
            if (loaded) return;
            loaded = true;
            try
            {
                if (!File.Exists(FilePath)) return;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] f = line.Split('\t');
                    if (f.Length != 3) continue;
                    string key = Unescape(f[1]);
                    string v = Unescape(f[2]);
                    switch (f[0])
                    {
                        case "i": if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i; break;
                        case "f": if (float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) values[key] = x; break;
                        case "s": values[key] = v; break;
                    }
                }
            }
            catch (IOException e)
            {
                Debug.LogWarning("PlayerPrefs: " + e.Message);
            }
        }

        static string Escape(string s)
        {
            StringBuilder b = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\') b.Append("\\\\");
                else if (c == '\t') b.Append("\\t");
                else if (c == '\n') b.Append("\\n");
                else if (c == '\r') b.Append("\\r");
                else b.Append(c);
            }
            return b.ToString();
        }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else b.Append(c);
            }
            return b.ToString();
        }

        internal static void ResetMemory()
        {
            values.Clear();
            loaded = true;
        }

        public static void SetInt(string key, int value) { EnsureLoaded(); values[key] = value; }
        public static void SetFloat(string key, float value) { EnsureLoaded(); values[key] = value; }
        public static void SetString(string key, string value) { EnsureLoaded(); values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            EnsureLoaded();
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            EnsureLoaded();
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            EnsureLoaded();
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { EnsureLoaded(); return values.ContainsKey(key); }

        public static void DeleteKey(string key) { EnsureLoaded(); values.Remove(key); }

        public static void DeleteAll()
        {
            values.Clear();
            loaded = true;
            try { if (File.Exists(FilePath)) File.Delete(FilePath); }
            catch (IOException e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
        }

        public static void Save()
        {
            EnsureLoaded();
            StringBuilder b = new StringBuilder();
            foreach (var kv in values)
            {
                string type, v;
                if (kv.Value is int i) { type = "i"; v = i.ToString(CultureInfo.InvariantCulture); }
                else if (kv.Value is float f) { type = "f"; v = f.ToString("R", CultureInfo.InvariantCulture); }
                else { type = "s"; v = (string)kv.Value; }
                b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            try
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                string tmp = FilePath + ".tmp";
                File.WriteAllText(tmp, b.ToString(), new UTF8Encoding(false));
                File.Move(tmp, FilePath, true);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogWarning("PlayerPrefs: " + e.Message);
            }
        }
    }
}
