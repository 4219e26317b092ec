// Stand-in for Unity's UnityEngine Screen, Resolution, Display, QualitySettings, Cursor, Application and SystemInfo.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static class Screen
    {
        internal static Resolution[] available;
        static Resolution current;

        static Screen()
        {
            Reset();
            Host.OnReset += Reset;
        }

        /// <summary>
        /// Screen resolutions are a fixed list here rather than the monitor's modes that Unity
        /// reports.
        /// </summary>
        static void Reset()
        {
            available = new Resolution[] { Make(1280, 720), Make(1600, 900), Make(1920, 1080) };
            current = Make(1920, 1080);
            fullScreen = true;
        }

        static Resolution Make(int w, int h)
        {
            return new Resolution { width = w, height = h, refreshRate = 60 };
        }

        public static bool fullScreen { get; set; }

        public static int width
        {
            get { return current.width; }
        }

        public static int height
        {
            get { return current.height; }
        }

        public static Resolution currentResolution
        {
            get { return current; }
        }

        public static Resolution[] resolutions
        {
            get { return (Resolution[])available.Clone(); }
        }

        /// <summary>
        /// The new size shows in width and height at once; Unity applies it at the end of the
        /// frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            current = Make(width, height);
            fullScreen = fullscreen;
        }
    }

    public class Display
    {
        public static Display[] displays;

        static Display()
        {
            Reset(1);
            Host.OnReset += () => Reset(1);
        }

        internal static void Reset(int count)
        {
            displays = new Display[count];
            for (int i = 0; i < count; i++)
                displays[i] = new Display { active = i == 0 };
        }

        public bool active { get; private set; }

        public void Activate()
        {
            active = true;
        }
    }

    public static class QualitySettings
    {
        static int level;

        static QualitySettings()
        {
            Reset();
            Host.OnReset += Reset;
        }

        static void Reset()
        {
            names = new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
            level = names.Length - 1;
            vSyncCount = 1;
        }

        public static string[] names { get; internal set; }
        public static int vSyncCount { get; set; }

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = Math.Max(0, Math.Min(names.Length - 1, index));
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        static Cursor()
        {
            Host.OnReset += () =>
            {
                visible = true;
                lockState = CursorLockMode.None;
            };
        }

        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Application
    {
        internal static string DataFolder;
        internal static bool quitRequested;

        static Application()
        {
            Host.OnReset += () => quitRequested = false;
        }

        public static string persistentDataPath
        {
            get
            {
                string path = DataFolder ?? Path.Combine(Path.GetTempPath(), "UnityStandIn");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Always true here; Unity gives false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static void Quit()
        {
            quitRequested = true;
            PlayerPrefs.Save(); // Unity writes the preferences to disk on quit
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Built from a SHA-1 hash of the machine and user names, not from Unity's per-platform
        /// device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
