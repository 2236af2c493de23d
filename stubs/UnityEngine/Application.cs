// Stand-in for the Unity engine's Application and SystemLanguage, plus the settings read from the environment (HOTPOT_*).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>HOTPOT_DATA_DIR, default $HOME/.hotpot; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Settings.DataDir;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>HOTPOT_LANGUAGE (a SystemLanguage name), default English.</summary>
        public static SystemLanguage systemLanguage
        {
            get { return Settings.Language; }
        }

        /// <summary>
        /// Unity hands the URL to the system to open; this stub only prints it, so nothing is
        /// opened.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.Print("[OpenURL] " + url);
        }

        /// <summary>
        /// Unity's Quit closes a running player; this stub only prints a marker, and the program
        /// keeps running after the call.
        /// </summary>
        public static void Quit()
        {
            Engine.Print("[Quit]");
        }
    }

    /// <summary>The environment settings, read at first use and at Engine.Reset.</summary>
    internal static class Settings
    {
        private static bool s_Loaded;
        private static string s_DataDir;
        private static SystemLanguage s_Language;
        private static string s_Server;
        private static bool s_Debug;

        internal static string DataDir
        {
            get { EnsureLoaded(); return s_DataDir; }
        }

        internal static SystemLanguage Language
        {
            get { EnsureLoaded(); return s_Language; }
        }

        /// <summary>HOTPOT_SERVER base URL for the ".example" hosts, or null (offline).</summary>
        internal static string Server
        {
            get { EnsureLoaded(); return s_Server; }
        }

        internal static bool DebugLog
        {
            get { EnsureLoaded(); return s_Debug; }
        }

        private static void EnsureLoaded()
        {
            if (!s_Loaded)
            {
                Load();
            }
        }

        internal static void Load()
        {
            s_Loaded = true;
            string dir = Environment.GetEnvironmentVariable("HOTPOT_DATA_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                string home = Environment.GetEnvironmentVariable("HOME");
                if (string.IsNullOrEmpty(home))
                {
                    home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                }
                dir = Path.Combine(home, ".hotpot");
            }
            s_DataDir = Path.GetFullPath(dir);
            SystemLanguage lang;
            string langName = Environment.GetEnvironmentVariable("HOTPOT_LANGUAGE");
            s_Language = !string.IsNullOrEmpty(langName) && Enum.TryParse(langName.Trim(), true, out lang) ? lang : SystemLanguage.English;
            string server = Environment.GetEnvironmentVariable("HOTPOT_SERVER");
            s_Server = string.IsNullOrEmpty(server) ? null : server.TrimEnd('/');
            s_Debug = Environment.GetEnvironmentVariable("HOTPOT_DEBUG") == "1";
        }
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Hungarian = 18,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }
}
