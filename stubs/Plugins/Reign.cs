// Stand-in for the Reign plug-in (native message boxes and store pages), not the plug-in itself:
// a dialog stays open until the host answers it; a store page is written as a console line.
using UnityEngine;

namespace Reign
{
    public enum MessageBoxTypes { Ok, OkCancel, YesNo }
    public enum MessageBoxResult { Ok, Cancel, Yes, No }
    public delegate void MessageBoxCallback(MessageBoxResult result);

    public static class MessageBoxManager
    {
        /// <summary>An open dialog: what it shows and whom it answers.</summary>
        public class Dialog
        {
            public string Title, Message;
            public MessageBoxTypes Type;
            internal MessageBoxCallback callback;
        }

        /// <summary>The dialog waiting for an answer, or null.</summary>
        public static Dialog Current { get; private set; }

        public static void Show(string title, string message, MessageBoxTypes type, MessageBoxCallback callback)
        {
            Current = new Dialog { Title = title, Message = message, Type = type, callback = callback };
            string buttons = type == MessageBoxTypes.YesNo ? "Yes/No" : type == MessageBoxTypes.OkCancel ? "Ok/Cancel" : "Ok";
            Engine.Say("dialog", title + ": " + message.Replace("\n", " ") + " (" + buttons + ")");
        }

        /// <summary>The host presses a button of the open dialog; false if none is open.</summary>
        public static bool Answer(MessageBoxResult result)
        {
            var d = Current;
            if (d == null) return false;
            Current = null;
            if (d.callback != null) d.callback(result);
            return true;
        }
    }

    public enum MarketingStores { GooglePlay }

    public class MarketingDesc
    {
        public string Editor_URL, Win8_PackageFamilyName, iOS_AppID, BB10_AppID, Android_GooglePlay_BundleID;
        public MarketingStores Android_MarketingStore;
    }

    public static class MarketingManager
    {
        /// <summary>Opens the store's review page of the Android build (the phone build here).</summary>
        public static void OpenStoreForReview(MarketingDesc desc)
        {
            if (desc.Android_MarketingStore == MarketingStores.GooglePlay)
                Engine.Say("store", "market://details?id=" + desc.Android_GooglePlay_BundleID);
        }
    }
}
