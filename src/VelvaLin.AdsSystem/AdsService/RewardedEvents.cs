using VelvaLin.RxSystem;

namespace VelvaLin.AdsSystem
{
    /// <summary>
    /// Class chứa các sự kiện liên quan đến quảng cáo rewarded.
    /// </summary>
    public class RewardedEvents
    {
        /// <summary>
        /// Sự kiện tải quảng cáo thành công.
        /// </summary>
        public readonly Subject<OnRewardedLoadedData> OnLoaded = new Subject<OnRewardedLoadedData>();

        /// <summary>
        /// Sự kiện tải quảng cáo thất bại.
        /// </summary>
        public readonly Subject<OnRewardedLoadFailedData> OnLoadFailed = new Subject<OnRewardedLoadFailedData>();

        /// <summary>
        /// Sự kiện hiển thị quảng cáo thành công.
        /// </summary>
        public readonly Subject<OnRewardedDisplayedData> OnDisplayed = new Subject<OnRewardedDisplayedData>();

        /// <summary>
        /// Sự kiện hiển thị quảng cáo thất bại.
        /// </summary>
        public readonly Subject<OnRewardedDisplayFailedData> OnDisplayFailed = new Subject<OnRewardedDisplayFailedData>();

        /// <summary>
        /// Sự kiện đóng quảng cáo.
        /// </summary>
        public readonly Subject<OnRewardedClosedData> OnClosed = new Subject<OnRewardedClosedData>();

        /// <summary>
        /// Sự kiện nhận thưởng.
        /// </summary>
        public readonly Subject<OnEarnedRewardData> OnEarnedReward = new Subject<OnEarnedRewardData>();
    }
}
