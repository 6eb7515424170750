/*
 * Holds menu path prefixes, and the targets path extends the progress-system path.
 */
namespace VelvaLin.UI.ProgressSystem
{
    public static class ComponentMenuUtility
    {
        public const string progressSystem = "VelvaLin/UI/Progress System/";
        public const string progressTargets = "VelvaLin/UI/Progress System/Targets/";
    }
}
