// Stand-in for Unity's bridge to the phone's Java side (AndroidJavaClass / AndroidJavaObject) and
// for the Java code the game calls through it, not the bridge itself: a class has a name and
// static fields; the static methods known here are the game activity's share sheet (a console
// line) and name prompt (kept open until the host answers it); any other call is written as a line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal const string PlayerClass = "com.unity3d.player.UnityPlayer", GameActivity = "com.Quavilio.JokoBowo.MainActivity";
        static readonly Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>();
        static readonly Dictionary<string, Action<object[]>> methods = new Dictionary<string, Action<object[]>>
        {
            // shareText(activity, subject, text, chooser title)
            { GameActivity + ".shareText", a => Engine.Say("share", a[1] + " / " + a[2]) },
            // ShowInputPrompt(activity, object name, title, message, default text)
            { GameActivity + ".ShowInputPrompt", a =>
                {
                    AndroidJavaClass.Prompt = new AndroidJavaClass.InputPrompt { ObjectName = (string)a[1], Title = (string)a[2], Message = (string)a[3], Default = (string)a[4] };
                    Engine.Say("prompt", a[2] + ": " + a[3] + " (" + a[4] + ")");
                } },
        };

        public readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        static Dictionary<string, object> Fields(string cls)
        {
            if (!statics.TryGetValue(cls, out var f))
            {
                statics[cls] = f = new Dictionary<string, object>();
                if (cls == PlayerClass) f["currentActivity"] = new AndroidJavaObject(GameActivity);
            }
            return f;
        }
        internal static void SetStatic(string cls, string field, object value) { Fields(cls)[field] = value; }

        public T GetStatic<T>(string fieldName)
        {
            return Fields(className).TryGetValue(fieldName, out var v) && v is T t ? t : default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (methods.TryGetValue(className + "." + methodName, out var m)) m(args);
            else Engine.Say("java", className + "." + methodName + "(" + string.Join(", ", args.Select(x => x is AndroidJavaObject o ? o.className : Convert.ToString(x))) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>The name prompt the game opened, waiting for an answer.</summary>
        public class InputPrompt { public string ObjectName, Title, Message, Default; }
        public static InputPrompt Prompt { get; internal set; }

        /// <summary>The host answers the open prompt: a text confirms it (kept in the activity's
        /// static valueInput), null cancels it. The result goes to the asking object's CallBackInput
        /// as the Java side sends it. False if no prompt is open.</summary>
        public static bool AnswerPrompt(string valueOrNullForCancel)
        {
            var p = Prompt;
            if (p == null) return false;
            Prompt = null;
            if (valueOrNullForCancel != null) SetStatic(GameActivity, "valueInput", valueOrNullForCancel);
            var go = GameObject.Find(p.ObjectName);
            if (go != null) go.SendMessage("CallBackInput", valueOrNullForCancel != null ? "Succes" : "Cancel");
            return true;
        }
    }
}
