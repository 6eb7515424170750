/// <summary>The game's fixed keys; SCENE: the name of each scene, one constant per scene.</summary>
public static class ConstantKey
{
    public static class SCENE
    {
        /// <summary>
        /// Scenes are loaded by name, so each value has to match its scene's name exactly.
        /// </summary>
        public const string Home = "Home";
        public const string TomatoFeeding = "TomatoFeeding";
        public const string TomatoCrazy = "TomatoCrazy";
        public const string TomatoJigsaw = "TomatoJigsaw";
        public const string LemonIQTest = "LemonIQTest";
        public const string LemonTrap = "LemonTrap";
        public const string LemonInvaders = "LemonInvaders";
    }
}
