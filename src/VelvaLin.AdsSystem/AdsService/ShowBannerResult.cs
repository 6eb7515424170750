namespace VelvaLin.AdsSystem
{
    public enum ShowBannerResult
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
        /// Quá trình hiển thị thành công.
        /// </summary>
        Success,

        PlacementNotFound,
        NotReady = NoAdsServiceReady,
        BannerAdsShowed = Success,
        BannerAdsShowFailed = Failed
    }
}
