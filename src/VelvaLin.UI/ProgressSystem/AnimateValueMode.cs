/*
 * Lists five animation modes: Instant, Smooth, Custom, Linear and Interpolate.
 */
namespace VelvaLin.UI.ProgressSystem
{
    public enum AnimateValueMode
    {
        Instant,
        Smooth,
        Custom,
        Linear,
        Interpolate
    }
}
