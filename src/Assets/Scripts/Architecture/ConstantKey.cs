/// <summary>The game's fixed keys; SCENE: the name of each scene, one constant per scene.</summary>
public static class ConstantKey
{
    public static class SCENE
    {
        public const string Home = "Home";
        public const string MiniGame = "TomatoFeeding";
        public const string MinigameMoveup = "TomatoCrazy";
        public const string MiniGame2048 = "TomatoJigsaw";
        public const string MiniGameNoa = "LemonIQTest";
        public const string MiniGameBong = "LemonTrap";
        public const string MiniGameInvader = "LemonInvaders";
    }
}
