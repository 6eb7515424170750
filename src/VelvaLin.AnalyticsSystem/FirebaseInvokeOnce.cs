using UnityEngine;

namespace VelvaLin.AnalyticsSystem
{
    /// <summary>Events raised once per device: the name the first time it is asked for, then null.</summary>
    public class FirebaseInvokeOnce
    {
        public static readonly FirebaseInvokeOnce instance = new FirebaseInvokeOnce();

        public string RaiseEventFirebase(string eventName)
        {
            string key = "invoke_once_" + eventName;
            if (PlayerPrefs.HasKey(key))
                return null;
            PlayerPrefs.SetInt(key, 1);
            return eventName;
        }

        public string RaiseEventFirebaseV3(string eventName) => RaiseEventFirebase(eventName);

        public string RaiseEventFirebaseV6(string eventName) => RaiseEventFirebase(eventName);
    }
}
