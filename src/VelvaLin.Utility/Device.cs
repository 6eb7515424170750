namespace VelvaLin.Utility
{
    public static class Device
    {
        /// <summary>160 dpi over the screen's dpi: the size of one screen pixel in density-independent pixels.</summary>
        public static float dpiScale = 1f;
    }
}
