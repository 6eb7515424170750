/*
 * Lists eight selectable variables: the two bounds, the two values and the four progress readings.
 */
namespace VelvaLin.UI.ProgressSystem
{
    public enum TargetVariable
    {
        MinValue,
        MaxValue,
        Value,
        AnimateValue,
        Progress,
        AnimateProgress,
        InverseProgress,
        InverseAnimateProgress
    }
}
