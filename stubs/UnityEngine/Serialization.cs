// Stand-in for Unity: JsonUtility (Unity's field rules, over System.Text.Json) and PlayerPrefs (kept in a JSON file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    // Unity's rules: public fields and [SerializeField] ones (not static, readonly or [NonSerialized]),
    // nested [Serializable] classes and structs, arrays and List<T>, enums as integers.
    // A field holding a UnityEngine.Object is written as its Resources path and read back through Resources.Load.
    public static class JsonUtility
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly JsonDocumentOptions readOptions = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            JsonWriterOptions options = new JsonWriterOptions
            {
                Indented = prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    Type type = obj.GetType();
                    if (type.IsPrimitive || type.IsEnum || type == typeof(string) || ElementType(type) != null)
                    {
                        writer.WriteStartObject();
                        writer.WriteEndObject();
                    }
                    else
                    {
                        WriteObject(writer, type, obj, 0);
                    }
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            if (string.IsNullOrEmpty(json))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            object result = NewInstance(type);
            FromJsonOverwrite(json, result);
            return result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException("objectToOverwrite");
            }
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            JsonDocument document;
            try
            {
                document = JsonDocument.Parse(json, readOptions);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw new ArgumentException("JSON must represent an object type.");
                }
                Fill(objectToOverwrite, objectToOverwrite.GetType(), document.RootElement);
            }
        }

        static void WriteObject(Utf8JsonWriter writer, Type type, object value, int depth)
        {
            writer.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (FieldInfo field in SerializedFields(type))
                {
                    writer.WritePropertyName(field.Name);
                    WriteValue(writer, field.FieldType, field.GetValue(value), depth);
                }
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, Type type, object value, int depth)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d))
                {
                    writer.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
                }
                else if (type == typeof(float))
                {
                    writer.WriteNumberValue((float)value);
                }
                else
                {
                    writer.WriteNumberValue(d);
                }
            }
            else if (type == typeof(ulong))
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (type == typeof(char))
            {
                writer.WriteNumberValue((int)(char)value);
            }
            else if (type.IsPrimitive || type.IsEnum)
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = value as Object;
                // Unity writes such a reference as an object holding the asset's instance ID; here
                // it becomes a string path, and an asset without a path is written as an empty
                // string.
                writer.WriteStringValue(asset == null ? "" : (Resources.PathOf(asset) ?? ""));
            }
            else if (ElementType(type) != null)
            {
                Type element = ElementType(type);
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, element, item, depth);
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                WriteObject(writer, type, value ?? NewInstance(type), depth + 1);
            }
        }

        static void Fill(object target, Type type, JsonElement json)
        {
            foreach (FieldInfo field in SerializedFields(type))
            {
                JsonElement value;
                object result;
                if (json.TryGetProperty(field.Name, out value) && Read(field.FieldType, value, field.GetValue(target), out result))
                {
                    field.SetValue(target, result);
                }
            }
        }

        // False when the JSON value does not fit the type: the field is then left as it is.
        static bool Read(Type type, JsonElement json, object existing, out object result)
        {
            result = null;
            JsonValueKind kind = json.ValueKind;
            if (type == typeof(string))
            {
                if (kind == JsonValueKind.String)
                {
                    result = json.GetString();
                }
                else if (kind == JsonValueKind.Null)
                {
                    result = "";
                }
                else if (kind == JsonValueKind.Number || kind == JsonValueKind.True || kind == JsonValueKind.False)
                {
                    result = json.GetRawText();
                }
                else
                {
                    return false;
                }
                return true;
            }
            if (type == typeof(bool))
            {
                bool flag;
                if (kind == JsonValueKind.True || kind == JsonValueKind.False)
                {
                    result = kind == JsonValueKind.True;
                }
                else if (kind == JsonValueKind.Number)
                {
                    result = json.GetDouble() != 0.0;
                }
                else if (kind == JsonValueKind.String && bool.TryParse(json.GetString(), out flag))
                {
                    result = flag;
                }
                else
                {
                    return false;
                }
                return true;
            }
            if (type.IsEnum)
            {
                long number;
                if (kind == JsonValueKind.Number && json.TryGetInt64(out number))
                {
                    result = Enum.ToObject(type, number);
                    return true;
                }
                return kind == JsonValueKind.String && Enum.TryParse(type, json.GetString(), true, out result);
            }
            if (type == typeof(char))
            {
                int code;
                if (kind == JsonValueKind.Number && json.TryGetInt32(out code))
                {
                    result = (char)code;
                    return true;
                }
                if (kind == JsonValueKind.String && json.GetString().Length > 0)
                {
                    result = json.GetString()[0];
                    return true;
                }
                return false;
            }
            if (type.IsPrimitive)
            {
                string text = kind == JsonValueKind.Number ? json.GetRawText() : (kind == JsonValueKind.String ? json.GetString() : null);
                return text != null && ParseNumber(type, text, out result);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (kind == JsonValueKind.Null)
                {
                    return true;
                }
                if (kind != JsonValueKind.String)
                {
                    return false;
                }
                string path = json.GetString();
                result = string.IsNullOrEmpty(path) ? null : Resources.Load(path, type);
                return true;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                if (kind != JsonValueKind.Array && kind != JsonValueKind.Null)
                {
                    return false;
                }
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                if (kind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in json.EnumerateArray())
                    {
                        object value;
                        list.Add(Read(element, item, null, out value) ? value : DefaultOf(element));
                    }
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    result = array;
                }
                else
                {
                    result = list;
                }
                return true;
            }
            if (kind == JsonValueKind.Null)
            {
                result = NewInstance(type);
                return true;
            }
            if (kind != JsonValueKind.Object)
            {
                return false;
            }
            result = existing ?? NewInstance(type);
            Fill(result, type, json);
            return true;
        }

        static bool ParseNumber(Type type, string text, out object result)
        {
            result = null;
            double d;
            if (type == typeof(float) || type == typeof(double))
            {
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return false;
                }
                result = type == typeof(float) ? (object)(float)d : d;
                return true;
            }
            if (type == typeof(ulong))
            {
                ulong u;
                if (!ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out u))
                {
                    return false;
                }
                result = u;
                return true;
            }
            long l;
            if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
            {
                if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) || Math.Abs(d) >= 9.2e18)
                {
                    return false;
                }
                l = (long)d;
            }
            try
            {
                result = Convert.ChangeType(l, type, CultureInfo.InvariantCulture);
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        static object DefaultOf(Type type)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            return NewInstance(type);
        }

        static object NewInstance(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        // The element type of a one-dimensional array or a List<T>; null for anything else.
        static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 ? type.GetElementType() : null;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        static bool IsSerializable(Type type)
        {
            if (type == typeof(string) || type.IsEnum)
            {
                return true;
            }
            if (type.IsPrimitive)
            {
                return type != typeof(IntPtr) && type != typeof(UIntPtr);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                return ElementType(element) == null && IsSerializable(element);
            }
            if (type.IsArray || type.IsInterface || type.IsAbstract || type.IsPointer || type.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (type.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            if (type.Namespace != null && type.Namespace.StartsWith("System", StringComparison.Ordinal))
            {
                return false;
            }
            return (type.Attributes & TypeAttributes.Serializable) != 0;
        }

        // Base class fields first; the engine's own Object classes contribute nothing.
        // The engine's value types (Vector3, Color, Rect, ...) are written with all their fields.
        static FieldInfo[] SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                FieldInfo[] cached;
                if (fieldCache.TryGetValue(type, out cached))
                {
                    return cached;
                }
                List<Type> chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                {
                    chain.Insert(0, t);
                }
                List<FieldInfo> fields = new List<FieldInfo>();
                foreach (Type t in chain)
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (engine && typeof(Object).IsAssignableFrom(t))
                    {
                        continue;
                    }
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        bool marked = field.IsDefined(typeof(SerializeField), false);
                        if (field.IsInitOnly || field.IsLiteral || field.IsNotSerialized)
                        {
                            continue;
                        }
                        if (!marked && (field.Name.StartsWith("<", StringComparison.Ordinal) || (!engine && !field.IsPublic)))
                        {
                            continue;
                        }
                        if (IsSerializable(field.FieldType))
                        {
                            fields.Add(field);
                        }
                    }
                }
                cached = fields.ToArray();
                fieldCache[type] = cached;
                return cached;
            }
        }
    }

    // Values live in memory, read lazily from playerprefs.json under Application.persistentDataPath; every change is written back.
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> values;

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value = Get(key);
            return value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value = Get(key);
            return value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object value = Get(key);
            return value is string ? (string)value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                return key != null && Values.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                if (key != null && Values.Remove(key))
                {
                    Write();
                }
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                Values.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                Write();
            }
        }

        // EngineHost.Reset calls this: prefs are re-read from the file on next access.
        internal static void HostReset()
        {
            lock (gate)
            {
                values = null;
            }
        }

        static object Get(string key)
        {
            lock (gate)
            {
                object value;
                return key != null && Values.TryGetValue(key, out value) ? value : null;
            }
        }

        static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            lock (gate)
            {
                Values[key] = value;
                // Unity keeps changes in memory and writes them to disk only on Save or when the
                // application quits; here the file is rewritten on every set.
                Write();
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = Read();
                }
                return values;
            }
        }

        static string FilePath
        {
            get
            {
                string folder = Application.persistentDataPath;
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, "playerprefs.json");
            }
        }

        static Dictionary<string, object> Read()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            string file = FilePath;
            if (file == null || !File.Exists(file))
            {
                return result;
            }
            try
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    JsonElement section;
                    if (document.RootElement.TryGetProperty("ints", out section))
                    {
                        foreach (JsonProperty p in section.EnumerateObject())
                        {
                            result[p.Name] = p.Value.GetInt32();
                        }
                    }
                    if (document.RootElement.TryGetProperty("floats", out section))
                    {
                        foreach (JsonProperty p in section.EnumerateObject())
                        {
                            result[p.Name] = p.Value.GetSingle();
                        }
                    }
                    if (document.RootElement.TryGetProperty("strings", out section))
                    {
                        foreach (JsonProperty p in section.EnumerateObject())
                        {
                            result[p.Name] = p.Value.GetString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + file + ": " + e.Message);
            }
            return result;
        }

        // Written to a temporary file first, then moved over the old one.
        static void Write()
        {
            string file = FilePath;
            if (file == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Dictionary<string, object> prefs = Values;
            List<string> keys = new List<string>(prefs.Keys);
            keys.Sort(StringComparer.Ordinal);
            string temporary = file + ".tmp";
            using (FileStream stream = File.Create(temporary))
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    writer.WriteStartObject();
                    writer.WriteStartObject("ints");
                    foreach (string key in keys)
                    {
                        if (prefs[key] is int)
                        {
                            writer.WriteNumber(key, (int)prefs[key]);
                        }
                    }
                    writer.WriteEndObject();
                    writer.WriteStartObject("floats");
                    foreach (string key in keys)
                    {
                        if (prefs[key] is float && float.IsFinite((float)prefs[key]))
                        {
                            writer.WriteNumber(key, (float)prefs[key]);
                        }
                    }
                    writer.WriteEndObject();
                    writer.WriteStartObject("strings");
                    foreach (string key in keys)
                    {
                        if (prefs[key] is string)
                        {
                            writer.WriteString(key, (string)prefs[key]);
                        }
                    }
                    writer.WriteEndObject();
                    writer.WriteEndObject();
                }
            }
            File.Move(temporary, file, true);
        }
    }
}
