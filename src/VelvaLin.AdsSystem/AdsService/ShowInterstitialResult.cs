namespace VelvaLin.AdsSystem
{
    public enum ShowInterstitialResult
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
        Finished
    }
}
