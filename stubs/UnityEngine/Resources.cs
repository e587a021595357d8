// Stand-in for Unity: Resources, handing out what the host registered, data files shipped under Resources/, and art placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // Lookup order: (1) what the host registered for the path (EngineHost.RegisterResource);
    // (2) a data file under <output>/Resources (TextAsset gets its text, a ScriptableObject is filled from its JSON;
    //     an untyped Load of a JSON file naming its class in "m_Script" gives that ScriptableObject);
    // (3) a blank placeholder for art types (Sprite, Texture2D, AudioClip); (4) null.
    public static class Resources
    {
        /// <summary>
        /// Only these extensions are found as data files; Unity also imports .html, .htm, .yaml and
        /// .fnt files as text assets.
        /// </summary>
        static readonly string[] extensions = { ".json", ".txt", ".xml", ".bytes", ".csv" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly object gate = new object();

        static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return Load(path, systemTypeInstance, true);
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll(path, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] all = LoadAll(path, typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                result[i] = (T)all[i];
            }
            return result;
        }

        // Everything registered or shipped at the path or below it.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            // LoadAll asks for no placeholders, so art types appear only when the host registered
            // them; Unity returns the art assets found under the folder.
            Type type = systemTypeInstance ?? typeof(Object);
            string folder = Clean(path);
            SortedSet<string> paths = new SortedSet<string>(StringComparer.Ordinal);
            foreach (string key in EngineHost.resources.Keys)
            {
                if (folder.Length == 0 || key == folder || key.StartsWith(folder + "/", StringComparison.Ordinal))
                {
                    paths.Add(key);
                }
            }
            if (folder.Length > 0 && FindFile(folder) != null)
            {
                paths.Add(folder);
            }
            string directory = Path.Combine(Root, folder);
            if (Directory.Exists(directory))
            {
                foreach (string file in Directory.EnumerateFiles(directory, "*", SearchOption.AllDirectories))
                {
                    string extension = Path.GetExtension(file);
                    if (Array.IndexOf(extensions, extension.ToLowerInvariant()) >= 0)
                    {
                        string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
                        paths.Add(relative.Substring(0, relative.Length - extension.Length));
                    }
                }
            }
            List<Object> found = new List<Object>();
            HashSet<Object> seen = new HashSet<Object>(ReferenceEqualityComparer.Instance);
            foreach (string p in paths)
            {
                Object asset = Load(p, type, false);
                if (asset != null && seen.Add(asset))
                {
                    found.Add(asset);
                }
            }
            return found.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            lock (gate)
            {
                List<string> keys = new List<string>();
                foreach (KeyValuePair<string, Object> pair in cache)
                {
                    if (ReferenceEquals(pair.Value, assetToUnload))
                    {
                        keys.Add(pair.Key);
                    }
                }
                foreach (string key in keys)
                {
                    cache.Remove(key);
                }
            }
        }

        // What is still referenced cannot be told apart here, so loaded assets stay as they are.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(true);
        }

        internal static void HostReset()
        {
            lock (gate)
            {
                cache.Clear();
            }
        }

        // The path an asset was registered or loaded under; null when it came from neither.
        internal static string PathOf(Object asset)
        {
            Component component = asset as Component;
            foreach (KeyValuePair<string, Object> pair in EngineHost.resources)
            {
                if (ReferenceEquals(pair.Value, asset) || (!ReferenceEquals(component, null) && ReferenceEquals(pair.Value, component.gameObject)))
                {
                    return pair.Key;
                }
            }
            lock (gate)
            {
                foreach (KeyValuePair<string, Object> pair in cache)
                {
                    if (ReferenceEquals(pair.Value, asset))
                    {
                        return pair.Key.Substring(0, pair.Key.IndexOf('\n'));
                    }
                }
            }
            return null;
        }

        static Object Load(string path, Type type, bool placeholders)
        {
            if (path == null)
            {
                return null;
            }
            type = type ?? typeof(Object);
            path = Clean(path);
            Object registered;
            if (EngineHost.resources.TryGetValue(path, out registered) && registered != null)
            {
                Object match = Match(registered, type);
                if (match != null)
                {
                    return match;
                }
            }
            string key = path + "\n" + type.AssemblyQualifiedName;
            lock (gate)
            {
                Object cached;
                if (cache.TryGetValue(key, out cached) && cached != null)
                {
                    return cached;
                }
                cache.Remove(key);
                Object loaded = LoadFile(path, type, key);
                if (loaded == null && placeholders)
                {
                    loaded = Placeholder(path, type);
                    if (loaded != null)
                    {
                        cache[key] = loaded;
                    }
                }
                return loaded;
            }
        }

        // A registered GameObject answers for its components, and a registered component for its GameObject.
        static Object Match(Object registered, Type type)
        {
            if (type.IsInstanceOfType(registered))
            {
                return registered;
            }
            GameObject go = registered as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            Component component = registered as Component;
            if (component != null && type == typeof(GameObject))
            {
                return component.gameObject;
            }
            return null;
        }

        static Object LoadFile(string path, Type type, string key)
        {
            string file = FindFile(path);
            if (file == null)
            {
                return null;
            }
            // Unity loads ScriptableObjects from imported asset files, not from JSON; here a JSON
            // file stands in. If it yields no usable class, the same file can still load as a
            // TextAsset when the requested type allows one.
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(ScriptableObject)))
            {
                string json = File.ReadAllText(file);
                Type scriptable = ScriptableType(type, file, json);
                if (scriptable != null)
                {
                    ScriptableObject asset = ScriptableObject.CreateInstance(scriptable);
                    asset.name = Name(path);
                    cache[key] = asset;
                    try
                    {
                        JsonUtility.FromJsonOverwrite(json, asset);
                    }
                    catch
                    {
                        cache.Remove(key);
                        throw;
                    }
                    return asset;
                }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset text = new TextAsset(File.ReadAllBytes(file));
                text.name = Name(path);
                cache[key] = text;
                return text;
            }
            return null;
        }

        // The ScriptableObject class a JSON object file fills: the one it names in "m_Script" if any, else the requested one.
        // Null when the file holds no JSON object or names a class that is not the requested kind.
        static Type ScriptableType(Type type, string file, string json)
        {
            string className = null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
                {
                    if (document.RootElement.ValueKind != JsonValueKind.Object)
                    {
                        return null;
                    }
                    JsonElement script;
                    if (document.RootElement.TryGetProperty("m_Script", out script) && script.ValueKind == JsonValueKind.String)
                    {
                        className = script.GetString();
                    }
                }
            }
            catch (JsonException e)
            {
                if (string.Equals(Path.GetExtension(file), ".json", StringComparison.OrdinalIgnoreCase))
                {
                    Debug.LogError("Resources: " + file + " is not valid JSON: " + e.Message);
                }
                return null;
            }
            Type named = className == null ? null : FindType(className);
            if (named != null)
            {
                bool fits = typeof(ScriptableObject).IsAssignableFrom(named) && !named.IsAbstract && type.IsAssignableFrom(named);
                return fits ? named : null;
            }
            return typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract ? type : null;
        }

        static Type FindType(string className)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type found = assembly.GetType(className, false);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static Object Placeholder(string path, Type type)
        {
            string name = Name(path);
            if (type == typeof(Sprite))
            {
                Texture2D texture = new Texture2D(100, 100);
                texture.name = name;
                Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f), 100f);
                sprite.name = name;
                return sprite;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                Texture2D texture = new Texture2D(100, 100);
                texture.name = name;
                return texture;
            }
            if (type == typeof(AudioClip))
            {
                AudioClip clip = new AudioClip();
                clip.name = name;
                clip.clipLength = 1f;
                return clip;
            }
            return null;
        }

        static string FindFile(string path)
        {
            foreach (string extension in extensions)
            {
                string file = Path.Combine(Root, path + extension);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            // A path that keeps its extension is accepted too; Unity requires the extension to be
            // left off and finds nothing otherwise.
            if (Path.HasExtension(path) && File.Exists(Path.Combine(Root, path)))
            {
                return Path.Combine(Root, path);
            }
            return null;
        }

        static string Clean(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        static string Name(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }
    }
}
