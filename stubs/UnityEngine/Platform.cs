// Stand-in for Unity: platform services (Application, SystemInfo, Screen, Debug, Handheld, WWW, Android bridge) for a desktop host.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        English = 10,
        Unknown = 42
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return EngineHost.PersistentDataPath; }
        }

        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        public static string version
        {
            // A fixed version here; Unity returns the version set in the player settings.
            get { return "1.0"; }
        }

        public static RuntimePlatform platform
        {
            // Only WindowsPlayer or LinuxPlayer come back, so a macOS host also reports
            // LinuxPlayer, and editor or mobile values never appear; Unity reports the platform
            // actually running.
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
        }

        public static SystemLanguage systemLanguage
        {
            // Always English here, whatever the operating system language is; Unity reports the
            // user's system language.
            get { return SystemLanguage.English; }
        }

        public static bool isPlaying
        {
            // Always true in this stub; in the Unity editor it is false outside play mode.
            get { return true; }
        }

        public static void OpenURL(string url)
        {
            // Only logs the URL; Unity hands it to the system, such as opening a browser.
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only logs; Unity closes the running player and ignores the call in the editor.
            Debug.Log("Application.Quit");
        }
    }

    public static class SystemInfo
    {
        static string uniqueIdentifier;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueIdentifier == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    uniqueIdentifier = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return uniqueIdentifier;
            }
        }

        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " 64bit" : ""); }
        }

        // In megabytes, as Unity reports it.
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }
    }

    public static class Screen
    {
        static int screenWidth = 1920;
        static int screenHeight = 1080;

        public static int width
        {
            get { return screenWidth; }
        }

        public static int height
        {
            get { return screenHeight; }
        }

        /// <summary>
        /// Width and height change at once and fullscreen is ignored; Unity applies a resolution
        /// change only when the current frame ends, and it does switch fullscreen mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            screenWidth = width;
            screenHeight = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(Text(message));
        }

        public static void Log(object message, Object context)
        {
            Write(Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + Text(message));
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning: " + Text(message));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write("Warning: " + string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write("Error: " + Text(message));
        }

        public static void LogError(object message, Object context)
        {
            Write("Error: " + Text(message));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write("Error: " + string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            Write("Exception: " + exception);
        }

        // Nothing is drawn in the stand-in engine.
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        static void Write(string line)
        {
            lock (EngineHost.Log)
            {
                EngineHost.Log.Add(line);
            }
            Console.WriteLine(line);
        }
    }

    public static class Handheld
    {
        // No device to vibrate.
        public static void Vibrate()
        {
        }
    }

    // No network here: http(s) requests fail at once; file:// URLs read the file.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string requestUrl;
        readonly byte[] data = new byte[0];
        readonly string errorText;

        public WWW(string url)
        {
            requestUrl = url;
            Uri uri;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                string file = uri.LocalPath;
                if (File.Exists(file))
                {
                    data = File.ReadAllBytes(file);
                }
                else
                {
                    errorText = "Cannot read file: " + file;
                }
            }
            else
            {
                errorText = "Cannot connect to destination host: no network in the stand-in engine";
            }
        }

        public string url
        {
            get { return requestUrl; }
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public string error
        {
            get { return errorText; }
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public override bool keepWaiting
        {
            get { return false; }
        }

        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UnEscapeURL(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }

    // Not Android: the Java bridge objects exist, and their calls answer empty values
    // (an empty Java object, an empty string, else the default), as a device with nothing to report.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Empty<T>();
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Empty<T>();
        }

        public T GetStatic<T>(string fieldName)
        {
            return Empty<T>();
        }

        static T Empty<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("java.lang.Object");
            }
            return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            return 0;
        }
    }
}
