namespace VelvaLin.Utils
{
    public static class CConstants
    {
        /// <summary>The prefix of the boot's log lines.</summary>
        public const string TAG = "[Boot] ";

        /// <summary>The scene the boot opens.</summary>
        public const string loadFirstScene = ConstantKey.SCENE.Home;
    }
}
