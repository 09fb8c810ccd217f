// Stand-in for the Unity engine: Application, JsonUtility, the Java bridge and the namespaces the scripts import.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.DataPath);
                return Host.DataPath;
            }
        }

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void LoadLevel(string name) => Debug.Log("LoadLevel " + name);
    }

    /// <summary>Public fields to and from one line of JSON.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>A Java object here is its class name: it logs every call; a java.util list answers add, size and get.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<object> items = new List<object>();
        /// <summary>For the host: the C# proxies handed to this object, which Java would call back.</summary>
        public readonly List<AndroidJavaProxy> proxies = new List<AndroidJavaProxy>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log($"{className}.{methodName}({string.Join(", ", args)})");
            foreach (var arg in args) if (arg is AndroidJavaProxy proxy) proxies.Add(proxy);
            if (!className.StartsWith("java.util.")) return default;
            switch (methodName)
            {
                case "add": items.Add(args[0]); return default;
                case "size": return (T)(object)items.Count;
                case "get": return (T)items[(int)args[0]];
                default: return default;
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log($"{className}.{methodName}({string.Join(", ", args)})");
            return (T)(object)new AndroidJavaObject(className + "." + methodName);
        }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A C# object that Java calls by method name through Invoke.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
            return null;
        }

        public override string ToString() => javaInterface;
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class SceneManager { }
}

namespace UnityEngine.EventSystems
{
    internal static class EventSystem { }
}
