// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass) and the device behind it: answers the
// calls the game makes from AndroidDevice's settings and records the activities started.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The stand-in device: its android id, whether it is a TV, and the activities started on it.</summary>
    public static class AndroidDevice
    {
        public static string androidId;
        public static bool isTelevision;
        public static readonly List<AndroidJavaObject> startedActivities = new List<AndroidJavaObject>();

        internal static void Reset()
        {
            androidId = "9774d56d682e549c";
            isTelevision = false;
            startedActivities.Clear();
        }

        static AndroidDevice() { Reset(); }
    }

    public class AndroidJavaObject
    {
        private const int UiModeTypeNormal = 1, UiModeTypeTelevision = 4;
        public readonly string className;
        public readonly object value;
        public string action, type;
        public readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            value = args.Length > 0 ? args[0] : null;
        }

        public void Call(string methodName, params object[] args) { Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }
        public T GetStatic<T>(string fieldName) { return (T)Answer(fieldName, new object[0]); }

        private object Answer(string member, object[] args)
        {
            switch (className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
                case "android.app.Activity.getContentResolver": return new AndroidJavaObject("android.content.ContentResolver");
                case "android.provider.Settings$Secure.getString": return (string)args[1] == "android_id" ? AndroidDevice.androidId : null;
                case "android.content.Context.UI_MODE_SERVICE": return new AndroidJavaObject("java.lang.String", "uimode");
                case "android.app.Activity.getSystemService":
                    if ((string)((AndroidJavaObject)args[0]).value == "uimode") return new AndroidJavaObject("android.app.UiModeManager");
                    break;
                case "android.app.UiModeManager.getCurrentModeType": return AndroidDevice.isTelevision ? UiModeTypeTelevision : UiModeTypeNormal;
                case "android.content.res.Configuration.UI_MODE_TYPE_TELEVISION": return UiModeTypeTelevision;
                case "android.net.Uri.parse": return new AndroidJavaObject("android.net.Uri", args[0]);
                case "android.content.Intent.setAction": action = (string)args[0]; return this;
                case "android.content.Intent.setType": type = (string)args[0]; return this;
                case "android.content.Intent.putExtra": extras[(string)args[0]] = args[1]; return this;
                case "android.app.Activity.startActivity":
                    AndroidDevice.startedActivities.Add((AndroidJavaObject)args[0]);
                    Debug.Log(string.Format("Activity started: {0} {1}", ((AndroidJavaObject)args[0]).action, ((AndroidJavaObject)args[0]).type));
                    return null;
            }
            if (className == "android.content.Intent" && (member.StartsWith("ACTION_") || member.StartsWith("EXTRA_")))
                return "android.intent." + member.Substring(0, member.IndexOf('_')).ToLowerInvariant() + "." + member.Substring(member.IndexOf('_') + 1);
            throw new Exception(string.Format("java.lang.NoSuchMethodError: {0}.{1}", className, member));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
