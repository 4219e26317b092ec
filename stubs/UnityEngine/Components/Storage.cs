// Stand-in for Unity's UnityEngine PlayerPrefs (kept in a file under persistentDataPath), Resources and TextAsset (text files from a host-named folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        internal static string Folder;

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// Only text assets are loaded: any other requested type gives null, and the first file in
        /// the folder whose name without extension matches is read as text, whereas Unity loads
        /// imported assets of any type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Folder == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return null;
            string full = Path.Combine(Folder, path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir))
                return null;
            foreach (string f in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(f) != file || f.EndsWith(".meta"))
                    continue;
                TextAsset asset = new TextAsset(File.ReadAllText(f));
                asset.name = file;
                return asset;
            }
            return null;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static PlayerPrefs()
        {
            Host.OnReset += () => values = null;
        }

        /// <summary>
        /// Unity keeps preferences in a platform store such as the registry; here they live in a
        /// tab-separated file, one key per line with an i, f or s type tag, read lazily and re-read
        /// whenever persistentDataPath changes.
        /// </summary>
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = path;
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                                continue;
                            string key = Unescape(parts[1]), v = Unescape(parts[2]);
                            if (parts[0] == "i")
                                values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                            else if (parts[0] == "f")
                                values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                            else
                                values[key] = v;
                        }
                }
                return values;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                b.Append(c);
            }
            return b.ToString();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Escape(kv.Key) + "\t" + Escape(v));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }
}
