using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    /// <summary>
    /// Class chứa các sự kiện liên quan đến quảng cáo rewarded theo từng Phase.
    /// </summary>
    public class RewardedPhaseEvents
    {
        /// <summary>
        /// Sự kiện sau khi Validate quảng cáo.
        /// </summary>
        public readonly Subject<OnAfterValidateRewardedData> OnAfterValidate = new Subject<OnAfterValidateRewardedData>();

        /// <summary>
        /// Sự kiện sau khi Show quảng cáo.
        /// </summary>
        public readonly Subject<OnAfterShowRewardedData> OnAfterShow = new Subject<OnAfterShowRewardedData>();

        /// <summary>A placement passed validation and will show.</summary>
        public void StartShow(string placementName) => OnAfterValidate.Send(new OnAfterValidateRewardedData { validateResult = ValidateRewardedResult.Success, adsPlacementNameWillShow = placementName });

        /// <summary>The placement was handed to its service to show.</summary>
        public void EndShow(string placementName) => OnAfterShow.Send(new OnAfterShowRewardedData { adsPlacementNameShowed = placementName });
    }
}
