namespace VelvaLin.AdsSystem
{
    public enum ValidateNativeResult
    {
        Null = -1,

        /// <summary>
        /// Không đủ điều kiện hiển thị.
        /// </summary>
        NotEnoughCondition,

        /// <summary>
        /// Không có AdsService nào sẵn sàng.
        /// </summary>
        NoAdsServiceReady,

        /// <summary>
        /// Quá trình Validate thành công.
        /// </summary>
        Success,
        
        /// <summary>
        /// Quá trình Validate thành công, nhưng lỗi trong lúc Show Ads.
        /// </summary>
        SuccessButFailedOnShow
    }
}
