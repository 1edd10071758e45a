// Stand-in for the Android side (the app's Java activity with its ad and analytics SDK, a service not rebuilt):
// AndroidJavaClass/AndroidJavaObject reach AndroidActivity, which records each call and answers the ad queries
// to the ADManager object by SendMessage on a later frame, as UnitySendMessage does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class AndroidActivity
    {
        public static readonly List<string> Calls = new List<string>();
        public static bool AnswerFail;
        public static int IconCount;
        public static List<string> IconUrls = new List<string>();

        public static void Reset()
        {
            Calls.Clear();
            AnswerFail = false;
            var urls = Environment.GetEnvironmentVariable("ICON_URLS");
            IconUrls = string.IsNullOrWhiteSpace(urls) ? new List<string>() : urls.Split(',').Select(u => u.Trim()).Where(u => u.Length > 0).ToList();
            IconCount = int.TryParse(Environment.GetEnvironmentVariable("ICON_COUNT"), out var n) ? n : 0;
        }

        internal static object Call(string method, object[] args)
        {
            args ??= new object[0];
            Calls.Add(method + "(" + string.Join(",", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")");
            string first = args.Length > 0 ? Convert.ToString(args[0]) : "";
            switch (method)
            {
                case "isAdReady": Answer("AdCheckCallBack", first + (AnswerFail ? "_ready_fail" : "_ready_success")); return null;
                case "openAd": Answer("VideoCallBack", first + (AnswerFail ? "_video_fail" : "_video_success")); return null;
                case "isSupportExit": return false;
                case "GetIconCount": return IconCount;
                case "GetIconURL": return args.Length > 0 && args[0] is int i && i >= 0 && i < IconUrls.Count ? IconUrls[i] : null;
                default: return null;
            }
        }
        static void Answer(string callback, string message) => EngineHost.Post(() =>
        {
            var target = GameObject.Find("ADManager");
            if (target == null) Debug.LogWarning("UnitySendMessage: object ADManager not found for " + callback + "(" + message + ")");
            else target.SendMessage(callback, message);
        });
    }

    public class AndroidJavaObject
    {
        protected readonly string className;
        bool isActivity;
        /// <summary>
        /// The arguments are ignored and no Java object is made; calls reach AndroidActivity only
        /// on the object got from currentActivity.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { if (isActivity) AndroidActivity.Call(methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            var r = isActivity ? AndroidActivity.Call(methodName, args) : null;
            if (r == null) return default;
            return r is ReturnType t ? t : (ReturnType)Convert.ChangeType(r, typeof(ReturnType), System.Globalization.CultureInfo.InvariantCulture);
        }
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
                return (FieldType)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity") { isActivity = true };
            // Any other static field gives the default value, where Unity would read the Java
            // field.
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
