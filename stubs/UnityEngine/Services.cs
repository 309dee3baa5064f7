// Stand-in for the Unity engine's services: Time, Debug, Screen, Application, PlayerPrefs, Resources and JsonUtility.
// Time moves only when the host steps a frame; PlayerPrefs live in a file in Application.persistentDataPath;
// Resources are read from the Resources folder beside the program; JsonUtility is handed on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }

        public static float time
        {
            get { return (float)World.time; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)World.realtime; }
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always false in this stub, so code guarded by it never runs; in Unity it is true in
            // the Editor and in development builds.
            get { return false; }
        }

        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "derby");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        internal static void Forget()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        class Node
        {
            public string name;
            public string[] components;
            public Node[] children;
        }

        internal static void Forget()
        {
            assets.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            // The non-generic form always builds the JSON as a GameObject tree, whereas Unity's
            // Resources.Load(path) returns whatever asset lies at the path.
            return Load(path, typeof(GameObject));
        }

        static Object Load(string path, Type type)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset))
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            string json = File.ReadAllText(file);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                asset = (Object)Activator.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(json, asset);
                asset.name = Path.GetFileName(path);
            }
            else
            {
                asset = Build(JsonSerializer.Deserialize<Node>(json, new JsonSerializerOptions { IncludeFields = true }));
            }
            assets[path] = asset;
            return asset;
        }

        static GameObject Build(Node node)
        {
            GameObject go = new GameObject(node.name, true);
            foreach (string typeName in node.components ?? new string[0])
            {
                go.AddComponent(FindType(typeName));
            }
            foreach (Node child in node.children ?? new Node[0])
            {
                Build(child).transform.SetParent(go.transform);
            }
            return go;
        }

        static Type FindType(string typeName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetExportedTypes())
                {
                    if (type.Name == typeName && typeof(Component).IsAssignableFrom(type))
                    {
                        return type;
                    }
                }
            }
            throw new ArgumentException("No component type " + typeName);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFields } }
        };

        static void SerializedFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            info.Properties.Clear();
            foreach (System.Reflection.FieldInfo field in Serialization.Fields(info.Type))
            {
                JsonPropertyInfo property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = field.GetValue;
                property.Set = field.SetValue;
                info.Properties.Add(property);
            }
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return (T)Read(json, typeof(T));
        }

        /// <summary>
        /// Every serialized field is overwritten from a freshly read object, so a field the JSON
        /// does not mention falls back to the type's initial value; Unity's FromJsonOverwrite
        /// leaves such fields unchanged.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            object read = Read(json, objectToOverwrite.GetType());
            foreach (System.Reflection.FieldInfo field in Serialization.Fields(objectToOverwrite.GetType()))
            {
                field.SetValue(objectToOverwrite, field.GetValue(read));
            }
        }

        static object Read(string json, Type type)
        {
            try
            {
                return JsonSerializer.Deserialize(json, type, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }
}
