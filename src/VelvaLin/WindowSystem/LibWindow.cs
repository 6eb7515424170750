namespace VelvaLin.WindowSystem
{
    /// <summary>Settings shared by the windows.</summary>
    public static class LibWindow
    {
        /// <summary>Alpha of the dark overlay behind an open window.</summary>
        public const float WindowOverlayAlpha = 0.7f;
    }
}
