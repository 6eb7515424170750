namespace YourGame.Core.Layer
{
    /// <summary>Names of the project's layers (Unity's tag and layer settings).</summary>
    public static class Layer
    {
        public const string UI = "UI";
        public const string TOMATO_CHARACTER = "TomatoCharacter";
        public const string FOOD = "Food";
    }
}
