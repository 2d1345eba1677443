// Stand-in for the I2 Localization plugin: terms read from Resources/I2Languages.csv, the language kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string PrefsKey = "I2 Language";

        static bool loaded;
        static readonly List<string> languages = new List<string>();
        static readonly List<string> codes = new List<string>();
        static readonly Dictionary<string, List<string>> terms = new Dictionary<string, List<string>>();

        public static string CurrentLanguage
        {
            get
            {
                Load();
                if (PlayerPrefs.HasKey(PrefsKey)) return PlayerPrefs.GetString(PrefsKey);
                // With no saved choice, this stub returns the file's first language, where I2
                // picks the language that matches the device's system language.
                return languages.Count > 0 ? languages[0] : string.Empty;
            }
            set
            {
                Load();
                if (languages.Contains(value)) PlayerPrefs.SetString(PrefsKey, value);
            }
        }

        public static string CurrentLanguageCode
        {
            get
            {
                int index = languages.IndexOf(CurrentLanguage);
                return index < 0 ? string.Empty : codes[index];
            }
        }

        // The term's text in the current language, else in the first one; null for an unknown term.
        internal static string GetTermTranslation(string term)
        {
            Load();
            List<string> row;
            if (term == null || !terms.TryGetValue(term, out row)) return null;
            int index = Math.Max(languages.IndexOf(CurrentLanguage), 0);
            string text = Cell(row, index + 1);
            return string.IsNullOrEmpty(text) ? Cell(row, 1) : text;
        }

        static string Cell(List<string> row, int column)
        {
            return column < row.Count ? row[column] : string.Empty;
        }

        static void Load()
        {
            if (loaded) return;
            loaded = true;
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv");
            if (!File.Exists(path)) return;
            List<List<string>> rows = ParseCsv(File.ReadAllText(path));
            if (rows.Count == 0) return;
            // Header cells after the key: "LanguageName [code]".
            for (int i = 1; i < rows[0].Count; i++)
            {
                string cell = rows[0][i];
                int open = cell.LastIndexOf('[');
                int close = cell.LastIndexOf(']');
                bool hasCode = open >= 0 && close > open;
                languages.Add(hasCode ? cell.Substring(0, open).Trim() : cell.Trim());
                codes.Add(hasCode ? cell.Substring(open + 1, close - open - 1).Trim() : string.Empty);
            }
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count > 0 && rows[i][0].Length > 0) terms[rows[i][0]] = rows[i];
            }
        }

        // RFC 4180: quoted fields may hold commas, newlines and doubled quotes.
        static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }

    public static class ScriptLocalization
    {
        public static string Get(string Term)
        {
            return LocalizationManager.GetTermTranslation(Term);
        }
    }
}
