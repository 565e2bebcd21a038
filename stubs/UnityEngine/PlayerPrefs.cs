// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// The file; from PLAYERPREFS_PATH, else playerprefs.json in the current folder.
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json";
        static Dictionary<string, object> data;

        static Dictionary<string, object> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, object>();
                    if (File.Exists(path))
                        foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                            data[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
                }
                return data;
            }
        }

        public static int GetInt(string _key, int _default = 0) => Data.TryGetValue(_key, out var v) && v is int i ? i : _default;
        public static void SetInt(string _key, int _value) => Data[_key] = _value;
        public static string GetString(string _key, string _default = "") => Data.TryGetValue(_key, out var v) && v is string s ? s : _default;
        public static void SetString(string _key, string _value) => Data[_key] = _value;
        public static void DeleteAll() => Data.Clear();
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(Data));
        /// Host: forgets what is in memory, so the next read loads the file (a restart).
        public static void Reload() => data = null;
    }
}
