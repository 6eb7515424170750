/*
 * Picks which of a Progressor's progress values a target follows, chosen by either a
 * TargetProgress or a TargetVariable. Both overloads return one of Progress, AnimateProgress,
 * InverseProgress or InverseAnimateProgress. TargetVariable adds fixed ends of 0 and 1.
 */
namespace VelvaLin.UI.ProgressSystem
{
    /// <summary>Reads from a Progressor the 0..1 progress that a target follows.</summary>
    public static class TargetProgressUtil
    {
        public static float GetTargetProgress(Progressor progressor, TargetProgress targetProgress)
        {
            switch (targetProgress)
            {
                case TargetProgress.AnimateProgress:
                    return progressor.AnimateProgress;
                case TargetProgress.InverseProgress:
                    return progressor.InverseProgress;
                case TargetProgress.InverseAnimateProgress:
                    return progressor.InverseAnimateProgress;
                default:
                    // Any other TargetProgress value, including one not defined in the enum, gets
                    // Progress.
                    return progressor.Progress;
            }
        }

        public static float GetTargetProgress(Progressor progressor, TargetVariable targetVariable)
        {
            switch (targetVariable)
            {
                case TargetVariable.MinValue:
                    // MinValue and MaxValue give the ends of the 0..1 range, not values read from
                    // the Progressor.
                    return 0;
                case TargetVariable.MaxValue:
                    return 1;
                case TargetVariable.Value:
                // Value shares Progress's result, so this method never returns an unscaled value.
                case TargetVariable.Progress:
                    return progressor.Progress;
                case TargetVariable.AnimateValue:
                // AnimateValue likewise maps to AnimateProgress.
                case TargetVariable.AnimateProgress:
                    return progressor.AnimateProgress;
                case TargetVariable.InverseProgress:
                    return progressor.InverseProgress;
                default:
                    // Every value not matched above falls through to InverseAnimateProgress.
                    return progressor.InverseAnimateProgress;
            }
        }
    }
}
