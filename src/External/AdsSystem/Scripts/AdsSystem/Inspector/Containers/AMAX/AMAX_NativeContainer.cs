/*
 * Holds the types a native ad flows through. NativeAdsCellStatus records whether a cell loaded
 * and, if not, an optional error code and message. NativeEvents and NativePhaseEvents pair fixed
 * subjects with plain delegate hooks for before-show and failed-show. NativeLayout groups the
 * elements an ad fills: icons, texts, a star rating and a growable image list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    /// <summary>
    /// A default instance has isLoaded false and both error fields null, the same as new
    /// NativeAdsCellStatus(false).
    /// </summary>
    public struct NativeAdsCellStatus
    {
        public bool isLoaded;
        public int? errorCode;
        public string errorMessage;

        /// <summary>
        /// Only isLoaded is required. A success is built as new NativeAdsCellStatus(true), leaving
        /// errorCode and errorMessage null.
        /// </summary>
        public NativeAdsCellStatus(bool isLoaded, int? errorCode = null, string errorMessage = null)
        {
            this.isLoaded = isLoaded;
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
        }
    }
    public class NativeEvents
    {
        public readonly Subject<OnNativeLoadedData> OnLoaded = new Subject<OnNativeLoadedData>();
        public readonly Subject<OnNativeLoadFailedData> OnLoadFailed = new Subject<OnNativeLoadFailedData>();
        /// <summary>
        /// These hooks have no initialiser and are not readonly, so they stay null until assigned
        /// and can be reassigned or replaced at any time.
        /// </summary>
        public Action<string, Dictionary<object, object>> OnBeforeShowNative;
        public Action<string, Dictionary<object, object>, string> OnFailedShowNative;
    }
    public class NativePhaseEvents
    {
        public readonly Subject<OnAfterValidateNativeData> OnAfterValidate = new Subject<OnAfterValidateNativeData>();
        public readonly Subject<OnAfterShowNativeData> OnAfterShow = new Subject<OnAfterShowNativeData>();
        /// <summary>
        /// The phase-level hooks also receive the NativeAdsManager and the ready data, where the
        /// event-level hooks above get only a string and the parameters.
        /// </summary>
        public Action<NativeAdsManager, AdsReadyData, Dictionary<object, object>> OnBeforeShowNative;
        public Action<NativeAdsManager, AdsReadyData, Dictionary<object, object>, string> OnFailedShowNative;
    }
    public class NativeLayout
    {
        public readonly NativeElement<Texture> mainIcon = new NativeElement<Texture>();
        public readonly NativeElement<Texture> choicesIcon = new NativeElement<Texture>();
        public readonly NativeElement<string> textHeadline = new NativeElement<string>();
        public readonly NativeElement<string> textBody = new NativeElement<string>();
        public readonly NativeElement<string> textCallToAction = new NativeElement<string>();
        public readonly NativeElement<string> textAdvertiser = new NativeElement<string>();
        public readonly NativeElement<string> textStore = new NativeElement<string>();
        public readonly NativeElement<string> textPrice = new NativeElement<string>();
        public readonly NativeElement<float> starRating = new NativeElement<float>();
        /// <summary>
        /// Starts empty; unlike the single elements above, it can hold any number of images.
        /// </summary>
        public readonly List<NativeElement<Texture>> listImage = new List<NativeElement<Texture>>();
    }
}
