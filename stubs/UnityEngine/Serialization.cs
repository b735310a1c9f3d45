// Stand-in for the Unity engine's serializer: which fields it keeps, the values it gives them, how
// Instantiate copies them, JsonUtility and the Resources loader. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Picks the fields it treats as serialized, walking each type from its engine base down and
    /// caching the list per type; the rest of the stub works from that list. InitDefaults fills
    /// null strings, arrays, lists and inline classes. CloneValue copies field values for
    /// Instantiate, redirecting references into the copied tree. The JSON serializer reads and
    /// writes exactly those fields, building objects without a constructor when none takes no
    /// arguments. Resources.Load parses a JSON file, finds a ScriptableObject class by its simple
    /// name, caches the new asset under its path before filling it, then applies the defaults.
    /// </summary>
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] roots = { typeof(object), typeof(ValueType), typeof(Object), typeof(ScriptableObject), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        // Public fields and [SerializeField] ones, from the base class down.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && !roots.Contains(t); t = t.BaseType)
            {
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)));
            }
            return fields[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlainClass(t) || (t.IsValueType && Marked(t));
        }

        static bool Marked(Type t) => t.IsDefined(typeof(SerializableAttribute), false);

        // A [Serializable] class that is not an asset or a component: it is stored inline.
        static bool IsPlainClass(Type t) => t.IsClass && !t.IsAbstract && Marked(t) && !typeof(Object).IsAssignableFrom(t)
            && (!t.IsGenericType || t.GetGenericTypeDefinition() == typeof(Events.UnityEvent<>)) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string);

        static object New(Type t) => t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);

        // What Unity's serializer leaves in a field: never a null string, list or inline class.
        internal static void InitDefaults(object obj, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                object value = f.GetValue(obj);
                Type t = f.FieldType;
                if (value == null)
                {
                    if (t == typeof(string)) value = "";
                    else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType) value = Activator.CreateInstance(t);
                    else if (IsPlainClass(t)) value = New(t);
                    else continue;
                    f.SetValue(obj, value);
                }
                if (IsPlainClass(value.GetType())) InitDefaults(value, depth + 1);
            }
        }

        // A serialized value as Instantiate copies it: references into the copied hierarchy point at the copies.
        internal static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CloneValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list) newList.Add(CloneValue(item, map));
                    return newList;
            }
            if (!IsPlainClass(value.GetType())) return value;
            object clone = New(value.GetType());
            foreach (FieldInfo f in Fields(value.GetType())) f.SetValue(clone, CloneValue(f.GetValue(value), map));
            return clone;
        }

        internal static readonly JsonSerializer json = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new AssetConverter() },
        });

        class FieldResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var properties = new List<JsonProperty>();
                foreach (FieldInfo f in Fields(type))
                {
                    JsonProperty p = CreateProperty(f, memberSerialization);
                    p.Readable = p.Writable = true;
                    properties.Add(p);
                }
                return properties;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType) contract.DefaultCreator = () => New(objectType);
                return contract;
            }
        }

        // A reference to an asset is its Resources path.
        class AssetConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var asset = value as Object;
                if (asset != null && asset.resourcePath != null) writer.WriteValue(asset.resourcePath);
                else writer.WriteNull();
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.Value is string path ? Resources.Load(path, objectType) : null;
            }
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var writer = new StringWriter();
            // The asset converter also takes the root value, so an asset or component passed here
            // comes out as its Resources path string or null, while Unity's ToJson writes the
            // fields of a MonoBehaviour or ScriptableObject.
            Serialization.json.Serialize(writer, obj);
            return writer.ToString();
        }

        public static T FromJson<T>(string json)
        {
            T obj = Serialization.json.Deserialize<T>(new JsonTextReader(new StringReader(json)));
            Serialization.InitDefaults(obj, 0);
            return obj;
        }
    }

    // Assets are the JSON files under Resources/ beside the program: one file per asset, naming its
    // class, with its fields by name. Each is made once.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (!assets.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(folder, path + ".json");
                if (!File.Exists(file)) return null;
                JObject data = JObject.Parse(File.ReadAllText(file));
                string className = (string)data["class"];
                Type assetType = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == className && typeof(ScriptableObject).IsAssignableFrom(t));
                asset = ScriptableObject.CreateInstance(assetType);
                asset.name = Path.GetFileName(path);
                asset.resourcePath = path;
                assets[path] = asset;
                Serialization.json.Populate(data.CreateReader(), asset);
                Serialization.InitDefaults(asset, 0);
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(folder, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(Path.GetRelativePath(folder, f)[..^5].Replace('\\', '/'))).Where(a => a != null).ToArray();
        }
    }
}
