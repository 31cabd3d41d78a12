// Stand-in for the Android side behind AndroidJavaClass and AndroidJavaObject: the Java activity
// with its ad, channel and payment service, which is not rebuilt. Each call is logged as the Java
// call it stands for, for the host to read; CallStatic<T> answers what the host sets for that
// method, else default(T); GetTheChannel sends SetTheChannel back to the named object; payments
// are recorded and never paid. AndroidSide is its host side. See README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string javaName;

        public AndroidJavaObject(string className)
        {
            javaName = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(javaName + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidSide.Receive(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            AndroidSide.Receive(methodName, args);
            return AndroidSide.Answers.TryGetValue(methodName, out object value) ? (T)value : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class AndroidSide
    {
        public static readonly List<string> Calls = new List<string>();
        public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
        public static string Channel;

        internal static void Receive(string methodName, object[] args)
        {
            Calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "GetTheChannel")
            {
                EngineHost.Find((string)args[0])?.SendMessage("SetTheChannel", Channel);
            }
        }

        internal static void Reset()
        {
            Calls.Clear();
            Answers.Clear();
            Channel = null;
        }
    }
}
