// Stand-in for SmartLocalization's LanguageManager: key=value language files read from Resources.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    // A language is the text file Resources/Localization/<code> (e.g. "Localization/en"): one
    // "key=value" per line, split at the first '='; blank lines and lines starting with '#' are
    // skipped; "\n" in a value becomes a new line. The default language is "en".
    public class LanguageManager
    {
        private static LanguageManager instance;
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        public event ChangeLanguageEventHandler OnChangeLanguage;

        static LanguageManager()
        {
            Host.OnReset += () => instance = null;
        }

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.Load("en");
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public void ChangeLanguage(string languageCode)
        {
            if (Load(languageCode) && OnChangeLanguage != null)
                OnChangeLanguage(this);
        }

        public string GetTextValue(string key)
        {
            string value;
            return key != null && texts.TryGetValue(key, out value) ? value : null;
        }

        private bool Load(string code)
        {
            TextAsset file = Resources.Load<TextAsset>("Localization/" + code);
            if (file == null)
            {
                Debug.LogError("SmartLocalization: no language file Localization/" + code);
                return false;
            }
            texts.Clear();
            foreach (string raw in file.text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                int eq = line.IndexOf('=');
                if (eq <= 0 || line.TrimStart().StartsWith("#"))
                    continue;
                texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
            return true;
        }
    }
}
