/*
 * String constants, each equal to its own name, for use as save keys.
 */
namespace VelvaLin.SaveGameSystem
{
    public static class SaveKeys
    {
        public const string completed_a_few_first_levels = "completed_a_few_first_levels";
        public const string round_start_count = "round_start_count";
    }
}
