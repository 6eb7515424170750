/*
 * Holds the shared state names, lower-case and joined with underscores, so that code naming a
 * state uses one spelling for it.
 */
namespace VelvaLin.FsmSystem
{
    /// <summary>The state names the mini-game graphs share.</summary>
    public static class FsmStateUtils
    {
        public const string LOBBY = "lobby";
        public const string PRE_PLAYING = "pre_playing";
        public const string PLAYING = "playing";
        public const string PRE_LOSE = "pre_lose";
        public const string PRE_WIN = "pre_win";
        public const string WIN = "win";
        public const string LOSE = "lose";
    }
}
