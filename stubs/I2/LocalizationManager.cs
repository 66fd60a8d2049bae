// Stand-in for the I2 Localization plugin's LocalizationManager, reading the language data file I2/Languages.csv.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Terms and languages come from I2/Languages.csv in the output folder (header "Key,English,Russian",
    /// then one row per term), read on first use. The current language starts as I2 picks it: the one
    /// saved under PlayerPrefs "I2 Language", else this machine's UI language, else the first column.
    /// </summary>
    public static class LocalizationManager
    {
        private const string PrefsKey = "I2 Language";

        // Language name -> ISO code, for the languages of the data file.
        private static readonly Dictionary<string, string> Codes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "English", "en" },
            { "Russian", "ru" },
        };

        private static readonly object sync = new object();
        private static List<string> languages;
        private static Dictionary<string, string[]> terms;
        private static int current = -1;

        public static string CurrentLanguage
        {
            get { lock (sync) { Init(); return languages[current]; } }
            set
            {
                lock (sync)
                {
                    Init();
                    int index = IndexOf(value, true);
                    if (index < 0) return;
                    current = index;
                    PlayerPrefs.SetString(PrefsKey, languages[index]);
                }
            }
        }

        public static string CurrentLanguageCode
        {
            get { lock (sync) { Init(); return CodeOf(languages[current]); } }
        }

        /// <summary>Initialize is accepted for I2's signature; the data is always loaded on first use.</summary>
        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true)
        {
            lock (sync) { Init(); return IndexOf(Language, AllowDiscartingRegion) >= 0; }
        }

        /// <summary>
        /// The current language's text, or the first language's when that is empty; null for an
        /// unknown term. The right-to-left fix does nothing for English and Russian.
        /// </summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0)
        {
            lock (sync)
            {
                Init();
                string[] texts;
                if (Term == null || !terms.TryGetValue(Term, out texts)) return null;
                string text = current < texts.Length ? texts[current] : "";
                if (string.IsNullOrEmpty(text)) text = texts.Length > 0 ? texts[0] : "";
                return text;
            }
        }

        private static string CodeOf(string language)
        {
            string code;
            return Codes.TryGetValue(language, out code) ? code : "";
        }

        private static int IndexOf(string name, bool allowDiscardingRegion)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            for (int i = 0; i < languages.Count; i++)
                if (string.Equals(languages[i], name, StringComparison.OrdinalIgnoreCase)) return i;
            if (!allowDiscardingRegion) return -1;
            string bare = WithoutRegion(name);
            for (int i = 0; i < languages.Count; i++)
                if (string.Equals(WithoutRegion(languages[i]), bare, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        // "English (Canada)" -> "English", as I2 cuts a name at its first region bracket or separator.
        private static string WithoutRegion(string name)
        {
            int cut = name.IndexOfAny("(/\\[,{".ToCharArray());
            return (cut < 0 ? name : name.Substring(0, cut)).Trim();
        }

        private static void Init()
        {
            if (languages != null) return;
            string path = Path.Combine(AppContext.BaseDirectory, "I2", "Languages.csv");
            List<List<string>> rows = ParseCsv(File.ReadAllText(path, Encoding.UTF8));
            List<string> langs = new List<string>();
            for (int i = 1; i < rows[0].Count; i++) langs.Add(rows[0][i].Trim());
            Dictionary<string, string[]> table = new Dictionary<string, string[]>();
            for (int r = 1; r < rows.Count; r++)
            {
                List<string> row = rows[r];
                if (row.Count == 0 || row[0].Length == 0) continue;
                string[] texts = new string[langs.Count];
                for (int i = 0; i < texts.Length; i++) texts[i] = i + 1 < row.Count ? row[i + 1] : "";
                table[row[0]] = texts;
            }
            terms = table;
            languages = langs;

            int start = IndexOf(PlayerPrefs.GetString(PrefsKey, ""), true);
            if (start < 0)
            {
                string machine = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                for (int i = 0; i < langs.Count && start < 0; i++)
                    if (string.Equals(CodeOf(langs[i]), machine, StringComparison.OrdinalIgnoreCase)) start = i;
            }
            current = start < 0 ? 0 : start;
        }

        /// <summary>RFC 4180: fields split by commas, quoted fields may hold commas, quotes ("") and line breaks.</summary>
        private static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false, any = false;
            if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') { quoted = true; any = true; }
                else if (c == ',') { row.Add(field.ToString()); field.Length = 0; any = true; }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    if (any || field.Length > 0) row.Add(field.ToString());
                    if (row.Count > 0) rows.Add(row);
                    row = new List<string>(); field.Length = 0; any = false;
                }
                else field.Append(c);
            }
            if (any || field.Length > 0) row.Add(field.ToString());
            if (row.Count > 0) rows.Add(row);
            return rows;
        }
    }
}
