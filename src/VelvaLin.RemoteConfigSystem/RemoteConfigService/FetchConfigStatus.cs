namespace VelvaLin.RemoteConfigSystem
{
    /// <summary>
    /// Trạng thái Fetch config.
    /// </summary>
    public enum FetchConfigStatus
    {
        /// <summary>
        /// Chưa fetch config.
        /// </summary>
        NotFetch,

        /// <summary>
        /// Đang fetch config.
        /// </summary>
        Fetching,

        /// <summary>
        /// Fetch config thành công.
        /// </summary>
        FetchSuccess,

        /// <summary>
        /// Fetch config thất bại.
        /// </summary>
        FetchFailed,

        Fail_Timeout,

        Success = FetchSuccess,
        Fail = FetchFailed,
    }
}
