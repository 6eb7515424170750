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
    }
}
