// Engine stand-in (not Unity): assets, Resources loading, PlayerPrefs and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // The game's art is missing: a sprite is a blank placeholder that has only its name.
    public class Sprite : Object
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        internal static void Register(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
        }

        internal static void Clear()
        {
            prefabs.Clear();
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        /// <summary>
        /// A TextAsset from a file under the output's Resources/, a blank Sprite or AudioClip named
        /// after the path's last part, or the prefab registered for the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (prefabs.TryGetValue(path, out GameObject prefab))
            {
                return prefab as T;
            }
            // Any type other than TextAsset, Sprite or AudioClip gives null here unless a prefab
            // is registered for the path, whereas Unity loads any asset under a Resources folder.
            if (typeof(T) != typeof(TextAsset) && typeof(T) != typeof(Sprite) && typeof(T) != typeof(AudioClip))
            {
                return null;
            }
            if (!assets.TryGetValue((typeof(T), path), out Object asset))
            {
                asset = LoadAsset(typeof(T), path);
                if (asset == null)
                {
                    return null;
                }
                assets[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }

        static Object LoadAsset(Type type, string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Sprite))
            {
                return new Sprite { name = name };
            }
            if (type == typeof(AudioClip))
            {
                // The clip has no samples here, unlike a Unity clip loaded from an audio file.
                return new AudioClip(name, 0);
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset { name = name, text = File.ReadAllText(files[0]) };
        }
    }

    /// <summary>
    /// Kept in a JSON file between runs; its place is the PLAYERPREFS environment variable, else
    /// PlayerPrefs.json beside the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        public static string FilePath =
            Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt writes the file at once here, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            T result = JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
            AfterDeserialize(result);
            return result;
        }

        static void AfterDeserialize(object value)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return;
            }
            if (value is IEnumerable items)
            {
                foreach (object item in items)
                {
                    AfterDeserialize(item);
                }
                return;
            }
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                AfterDeserialize(field.GetValue(value));
            }
            if (value is ISerializationCallbackReceiver receiver)
            {
                receiver.OnAfterDeserialize();
            }
        }
    }
}
