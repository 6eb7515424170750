// Stand-in for Google's User Messaging Platform (GoogleMobileAds.Ump.Api; no consent service off a device): consent is not required, answers at once, keeps the debug settings it was given.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Ump.Api
{
    public enum DebugGeography
    {
        Disabled,
        EEA,
        NotEEA,
    }

    public enum ConsentStatus
    {
        Unknown,
        NotRequired,
        Required,
        Obtained,
    }

    public class ConsentDebugSettings
    {
        public DebugGeography DebugGeography;
        public List<string> TestDeviceHashedIds = new List<string>();
    }

    public class FormError
    {
        public int ErrorCode;
        public string Message;
    }

    public static class ConsentInformation
    {
        public static ConsentDebugSettings DebugSettings { get; private set; }

        public static ConsentStatus ConsentStatus { get; private set; } = ConsentStatus.Unknown;

        /// <summary>
        /// No consent server is asked here: status becomes NotRequired and the callback runs at
        /// once with no error, while the real Update is asynchronous and may require a form.
        /// </summary>
        public static void Update(ConsentDebugSettings request, Action<FormError> consentInfoUpdateCallback)
        {
            DebugSettings = request;
            ConsentStatus = ConsentStatus.NotRequired;
            consentInfoUpdateCallback(null);
        }

        public static bool CanRequestAds() => ConsentStatus == ConsentStatus.NotRequired || ConsentStatus == ConsentStatus.Obtained;
    }

    public class ConsentForm
    {
        public static void Load(Action<ConsentForm, FormError> formLoadCallback) => formLoadCallback(new ConsentForm(), null);

        public void Show(Action<FormError> formShownCallback) => formShownCallback(null);
    }
}
