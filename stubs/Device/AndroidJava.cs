// Stand-in for the Android device behind AndroidJavaClass and AndroidJavaObject. It answers the
// Java calls the game makes: the current activity, the package manager with a host-set list of
// installed packages, launch and share intents, settings URIs and activities started. Static calls
// to the game's own Java plug-ins are recorded; runOnUiThread runs its work at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public static class AndroidDevice
    {
        /// <summary>Package names installed on the device.</summary>
        public static readonly List<string> InstalledPackages = new List<string>();
        /// <summary>Intents started by the activity, in order.</summary>
        public static readonly List<AndroidJavaObject> StartedActivities = new List<AndroidJavaObject>();
        /// <summary>Static calls to Java classes: "class.method" and the arguments.</summary>
        public static readonly List<KeyValuePair<string, object[]>> StaticCalls = new List<KeyValuePair<string, object[]>>();
        public static void Reset() { InstalledPackages.Clear(); StartedActivities.Clear(); StaticCalls.Clear(); }

        /// <summary>The device answers a plug-in by sending a message to a named object.</summary>
        public static void UnitySendMessage(string objectName, string method, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null) go.SendMessage(method, message);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public string ClassName { get; private set; }
        /// <summary>What was set on it: an intent's action, extras, type, categories and flags.</summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
            if (className == "android.content.Intent" && args.Length > 0) Values["action"] = args[0];
            if (args.Length > 1) Values["data"] = args[1];
        }

        public T Get<T>(string field) { return (T)Values[field]; }
        public T GetStatic<T>(string field)
        {
            if (ClassName == "com.unity3d.player.UnityPlayer" && field == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            if (ClassName == "android.content.Intent") return (T)(object)(field == "ACTION_SEND" ? "android.intent.action.SEND" : "android.intent.extra." + field.Substring(6));
            // An unknown static field throws InvalidOperationException, where Unity throws
            // AndroidJavaException.
            throw new InvalidOperationException("No static field " + ClassName + "." + field);
        }

        public void Call(string method, params object[] args) { Call<object>(method, args); }
        public T Call<T>(string method, params object[] args)
        {
            object result;
            switch (method)
            {
                case "getPackageManager": result = new AndroidJavaObject("android.content.pm.PackageManager"); break;
                case "getInstalledPackages":
                    result = new AndroidJavaObject("java.util.List");
                    ((AndroidJavaObject)result).Values["items"] = AndroidDevice.InstalledPackages.ToList();
                    break;
                case "size": result = ((List<string>)Values["items"]).Count; break;
                case "get":
                    var info = new AndroidJavaObject("android.content.pm.PackageInfo");
                    info.Values["packageName"] = ((List<string>)Values["items"])[(int)args[0]];
                    result = info;
                    break;
                case "getLaunchIntentForPackage":
                    if (!AndroidDevice.InstalledPackages.Contains((string)args[0])) { result = null; break; }
                    var launch = new AndroidJavaObject("android.content.Intent", "android.intent.action.MAIN");
                    launch.Values["package"] = args[0];
                    result = launch;
                    break;
                case "startActivity":
                    AndroidDevice.StartedActivities.Add((AndroidJavaObject)args[0]);
                    Engine.Record("Activity started: " + ((AndroidJavaObject)args[0]));
                    result = null;
                    break;
                // The runnable runs before Call returns, on the calling thread, where Android
                // queues it to run on the UI thread.
                case "runOnUiThread": ((AndroidJavaRunnable)args[0])(); result = null; break;
                case "putExtra": Values["extra:" + args[0]] = args[1]; result = this; break;
                case "addCategory": Values["category"] = args[0]; result = this; break;
                case "setAction": case "setType": case "setFlags": Values[method.Substring(3).ToLower()] = args[0]; result = this; break;
                // An unknown method throws InvalidOperationException, where Unity throws
                // AndroidJavaException.
                default: throw new InvalidOperationException("No method " + ClassName + "." + method);
            }
            return (T)result;
        }

        public void CallStatic(string method, params object[] args) { CallStatic<object>(method, args); }
        public T CallStatic<T>(string method, params object[] args)
        {
            if (ClassName == "android.net.Uri")
            {
                var uri = new AndroidJavaObject("android.net.Uri");
                uri.Values["uri"] = method == "fromParts" ? args[0] + ":" + args[1] : args[0];
                return (T)(object)uri;
            }
            AndroidDevice.StaticCalls.Add(new KeyValuePair<string, object[]>(ClassName + "." + method, args));
            Engine.Record("Java call: " + ClassName + "." + method);
            // Any other static call is only recorded and gives default(T); no Java code runs.
            return default(T);
        }

        public override string ToString()
        {
            return ClassName + "{" + string.Join(", ", Values.Select(v => v.Key + "=" + v.Value)) + "}";
        }
        /// <summary>
        /// Disposing frees nothing here, unlike Unity, which releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
