// Stand-in for the Unity engine, not Unity itself: PlayerPrefs kept in a JSON file. A run reads
// the file the first time it needs a key; Save writes it.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static string filePath = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.json");

        /// <summary>
        /// The file of saved prefs; setting it starts a new run that reads that file.
        /// </summary>
        public static string path
        {
            get { return filePath; }
            set
            {
                filePath = value;
                prefs = null;
            }
        }

        static Dictionary<string, JsonElement> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(filePath))
                        : new Dictionary<string, JsonElement>();
                }
                return prefs;
            }
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = JsonSerializer.SerializeToElement(value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.Number
                ? value.GetInt32() : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.String
                ? value.GetString() : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void Save()
        {
            File.WriteAllText(filePath, JsonSerializer.Serialize(Prefs));
        }
    }
}
