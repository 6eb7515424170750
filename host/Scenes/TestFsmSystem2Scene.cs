using VelvaLin.FsmSystem;

namespace Host
{
    /// <summary>The FSM demo: K and L change the state machine's state.</summary>
    public static class TestFsmSystem2Scene
    {
        public const string Name = "TestFsmSystem2";

        public static void Build()
        {
            var test = Host.Build.Add<TestFsmSystem2>("TestFsmSystem2");
            Host.Build.Set(test, "stateMachine", new StateMachine());
        }
    }
}
