// Stands in for the Unity engine's Android bridge. The only Java object the game reaches is
// UnityPlayer.currentActivity, here a billing stand-in: "Init" records the receiver object and
// method (its last two string arguments); "Billing" answers that receiver, by SendMessage, with
// "<item id>|0": not paid. Only test code may send a paid answer ("<item id>|1") itself.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        static readonly AndroidJavaObject s_CurrentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
        static string s_ReceiverName, s_ReceiveMethod;

        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args)
        {
            if (this != s_CurrentActivity) return;
            if (methodName == "Init")
            {
                string[] strings = args.OfType<string>().ToArray();
                if (strings.Length < 2) return;
                s_ReceiverName = strings[strings.Length - 2];
                s_ReceiveMethod = strings[strings.Length - 1];
            }
            else if (methodName == "Billing" && s_ReceiverName != null)
            {
                GameObject receiver = GameObject.Find(s_ReceiverName);
                if (receiver != null) receiver.SendMessage(s_ReceiveMethod, args[0] + "|0");
            }
        }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && s_CurrentActivity is T) return (T)(object)s_CurrentActivity;
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
