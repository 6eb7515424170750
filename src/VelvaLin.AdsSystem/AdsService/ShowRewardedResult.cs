namespace VelvaLin.AdsSystem
{
    public enum RewardedShowResult
    {
        Null = -1,

        /// <summary>
        /// Đang xử lí.
        /// </summary>
        Pending,

        /// <summary>
        /// Không đủ điều kiện hiển thị.
        /// </summary>
        NotEnoughCondition,

        /// <summary>
        /// Không có AdsService nào sẵn sàng.
        /// </summary>
        NoAdsServiceReady,

        /// <summary>
        /// Quá trình hiển thị thất bại.
        /// </summary>
        Failed,

        /// <summary>
        /// Bị user bấm skip.
        /// </summary>
        Skipped,

        /// <summary>
        /// Hiển thị hoàn thành.
        /// </summary>
        Finished,

        Completed = Finished
    }

    /// <summary>How a rewarded ad ended (a new one: no ads service was ready); Success: the reward is earned.</summary>
    public class ShowRewardedResult
    {
        public const RewardedShowResult Completed = RewardedShowResult.Completed;

        public RewardedShowResult result = RewardedShowResult.NoAdsServiceReady;
        public string placementName;
        public string message;
        public int code;

        public ShowRewardedResult()
        {
        }

        public ShowRewardedResult(RewardedShowResult result, string placementName)
        {
            this.result = result;
            this.placementName = placementName;
        }

        public ShowRewardedResult(string placementName, string message, int code)
        {
            result = RewardedShowResult.Failed;
            this.placementName = placementName;
            this.message = message;
            this.code = code;
        }

        public bool Success => result == RewardedShowResult.Finished;

        public static implicit operator RewardedShowResult(ShowRewardedResult showRewardedResult) => showRewardedResult.result;
    }
}
