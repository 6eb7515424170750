namespace VelvaLin.RemoteConfigSystem
{
    /// <summary>
    /// Trạng thái khởi tạo.
    /// </summary>
    public enum InitStatus
    {
        /// <summary>
        /// Chưa khởi tạo.
        /// </summary>
        NotInit,

        /// <summary>
        /// Đang khởi tạo.
        /// </summary>
        Initing,

        /// <summary>
        /// Khởi tạo thành công.
        /// </summary>
        InitSuccess,

        /// <summary>
        /// Khởi tạo thất bại.
        /// </summary>
        InitFailed,

        Initializing = Initing,
        Completed = InitSuccess,
        Failed = InitFailed,
    }
}
