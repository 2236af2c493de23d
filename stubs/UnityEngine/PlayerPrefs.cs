// Stand-in for the Unity engine's PlayerPrefs: kept in <persistentDataPath>/prefs.json, written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { WriteIndented = true };

        private static Dictionary<string, object> s_Values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "prefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    Reload();
                }
                return s_Values;
            }
        }

        internal static void Reload()
        {
            s_Values = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                Store store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), s_Options);
                if (store == null)
                {
                    return;
                }
                foreach (var kv in store.ints ?? new Dictionary<string, int>())
                {
                    s_Values[kv.Key] = kv.Value;
                }
                foreach (var kv in store.strings ?? new Dictionary<string, string>())
                {
                    s_Values[kv.Key] = kv.Value;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
        }

        private static void Write()
        {
            Store store = new Store();
            foreach (var kv in s_Values)
            {
                if (kv.Value is int i)
                {
                    store.ints[kv.Key] = i;
                }
                else
                {
                    store.strings[kv.Key] = (string)kv.Value;
                }
            }
            string path = FilePath;
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(store, s_Options));
            File.Move(tmp, path, true);
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Write();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }
    }
}
