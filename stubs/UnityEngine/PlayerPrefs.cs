// Stand-in for Unity's PlayerPrefs: typed values kept in a text file (path from PLAYERPREFS_PATH,
// default "playerprefs.txt"), one "type<TAB>key<TAB>value" line each, with \ \t \n \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Read();
                return values;
            }
        }

        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        /// <summary>
        /// Clears memory and rewrites the file at once, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or application quit.
        /// </summary>
        public static void DeleteAll()
        {
            Values.Clear();
            Changed();
        }

        // Forget the values in memory; the file is read again at next use.
        public static void Reload()
        {
            values = null;
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Changed();
        }

        // Every change is written at once, so the save lives across runs.
        static void Changed()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                object v = kv.Value;
                string type = v is int ? "i" : v is float ? "f" : "s";
                string text = v is int i ? i.ToString(CultureInfo.InvariantCulture) : v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : (string)v;
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString());
        }

        static void Read()
        {
            path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
            if (string.IsNullOrEmpty(path)) path = "playerprefs.txt";
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllText(path).Split('\n'))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), text = Unescape(p[2]);
                if (p[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (p[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[key] = text;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 == s.Length) { sb.Append(c); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }
    }
}
