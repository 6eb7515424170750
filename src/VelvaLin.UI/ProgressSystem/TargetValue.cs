/*
 * Lists four value readings: plain, animated and the inverse of each.
 */
namespace VelvaLin.UI.ProgressSystem
{
    public enum TargetValue
    {
        Value,
        AnimateValue,
        InverseValue,
        InverseAnimateValue
    }
}
