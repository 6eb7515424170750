namespace VelvaLin.SaveGameSystem
{
    /// <summary>Short access to the save tree.</summary>
    public static class SG
    {
        public static SGNode root => SaveGame.GetRoot;

        /// <summary>True while no save was found in PlayerPrefs at start.</summary>
        public static bool IsFirstPlay => root != null && SaveGame.isFirstPlay;

        public static SGNode GetNode(params string[] keys) => SaveGame.GetNode(keys);
    }

    /// <summary>The tree's top nodes by subject.</summary>
    public static class DB
    {
        public static SGNode Audio => SG.GetNode("audio");
    }

    public static class SaveGameController
    {
        /// <summary>One tree holds both runtime and saved values: the node under the root.</summary>
        public static SGNode GetRuntimeOrArchivedNode(string key) => SG.GetNode(key);
    }
}
