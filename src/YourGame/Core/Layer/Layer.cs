namespace YourGame.Core.Layer
{
    /// <summary>Names of the project's layers (Unity's tag and layer settings).</summary>
    public static class Layer
    {
        public const string UI = "UI";
    }
}
