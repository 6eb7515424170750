using GameItemSystem.Demo;

namespace Host
{
    /// <summary>The game item demo: TestGameItemSystem, whose context-menu entries (Add, TestPerformance) the host's `menu` command runs.</summary>
    public static class TestGameItemSystemScene
    {
        public const string Name = "TestGameItemSystem";

        public static void Build()
        {
            Host.Build.Camera();
            Host.Build.Add<TestGameItemSystem>("TestGameItemSystem");
        }
    }
}
