/*
 * Lists four progress readings: plain, animated and the inverse of each.
 */
namespace VelvaLin.UI.ProgressSystem
{
    public enum TargetProgress
    {
        Progress,
        AnimateProgress,
        InverseProgress,
        InverseAnimateProgress
    }
}
