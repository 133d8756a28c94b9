// Stand-in for the Unity engine (UnityEngine): values, assets, Resources, PlayerPrefs, JsonUtility, audio and the
// animator, only the members that this project calls. Nothing is drawn or heard: assets are named placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always true here; Unity returns whether the clip's data could be loaded.
        /// </summary>
        public bool LoadAudioData() => true;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>Files under the Resources folder beside the program, and the prefabs the host registered.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return StandIn.prefabs.TryGetValue(path, out GameObject prefab) ? prefab as T : null;
            }
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            T asset;
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                // A ScriptableObject is read from a .json file of the same name through
                // JsonUtility, where Unity loads the serialized asset.
                asset = (T)JsonUtility.FromJson(File.ReadAllText(Path.ChangeExtension(file, ".json")), typeof(T));
            }
            else if (typeof(T) == typeof(TextAsset))
            {
                asset = new TextAsset { text = File.ReadAllText(file) } as T;
            }
            else
            {
                // Any other asset type, Sprite or AudioClip among them, comes back as an empty
                // object named after the path; Unity loads the asset's real data.
                asset = (T)Activator.CreateInstance(typeof(T), true);
            }
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public static class Application
    {
        static string folder;

        /// <summary>Settable by the host and the tests; by default one folder per user.</summary>
        public static string persistentDataPath
        {
            get => folder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IdiomGame");
            set => folder = value;
        }
    }

    /// <summary>Kept in memory, written to PlayerPrefs.json under persistentDataPath on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
                        {
                            values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
                        }
                    }
                }
                return values;
            }
        }

        internal static void Forget() => values = null;

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values, JsonUtility.options));
        }
    }

    /// <summary>Hands on to System.Text.Json: public fields included, enums as numbers.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Gives indented output and takes public properties as well as fields, unlike Unity's
        /// JsonUtility, which writes compact JSON by default and serializes fields only.
        /// </summary>
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        internal static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, options);
    }

    /// <summary>A placeholder clip lasts no time: a source that is not looping stops at the next frame.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        bool once;
        int playedFrame;

        public bool isPlaying => playing && ((loop && !once) || StandIn.frameCount <= playedFrame);

        public void Play() => Begin(false);

        public void PlayOneShot(AudioClip shot) => Begin(true, shot);

        void Begin(bool oneShot, AudioClip shot = null)
        {
            playing = (shot ?? clip) != null;
            once = oneShot;
            playedFrame = StandIn.CurrentFrame;
        }

        /// <summary>
        /// Pause and Stop both just clear the flag; Unity's Pause keeps the playback position for
        /// UnPause, which this stub lacks.
        /// </summary>
        public void Pause() => playing = false;

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>Not Unity API: the last trigger set, for the host's show.</summary>
        public string LastTrigger { get; private set; }

        public void SetTrigger(string name) => LastTrigger = name;
    }
}
