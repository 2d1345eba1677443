// Stand-in for the engine's PlayerPrefs: kept in prefs.txt in the data folder, one escaped "type<TAB>key<TAB>value" line a key.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        // Loads on first use and again whenever the data folder has changed.
        static void Load()
        {
            if (loadedFrom == Application.persistentDataPath) return;
            loadedFrom = Application.persistentDataPath;
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]);
                if (parts[0] == "i" && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int number)) values[key] = number;
                else if (parts[0] == "s") values[key] = Unescape(parts[2]);
            }
        }

        /// <summary>
        /// Every change is written to the file at once. Unity keeps changes in memory and writes
        /// them on PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in values)
            {
                bool isInt = entry.Value is int;
                text.Append(isInt ? "i" : "s").Append('\t').Append(Escape(entry.Key)).Append('\t');
                text.Append(isInt ? ((int)entry.Value).ToString(CultureInfo.InvariantCulture) : Escape((string)entry.Value)).Append('\n');
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, text.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    result.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                result.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return result.ToString();
        }

        internal static void Unload() { loadedFrom = null; }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            values[key] = value;
            Save();
        }

        public static string GetString(string key)
        {
            Load();
            return values.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static void SetString(string key, string value)
        {
            Load();
            values[key] = value ?? "";
            Save();
        }

        public static bool HasKey(string key)
        {
            Load();
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Load();
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Load();
            values.Clear();
            Save();
        }
    }
}
