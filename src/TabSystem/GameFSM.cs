namespace VelvaLin.TabSystem
{
    /// <summary>The game's state as the tab system asks it; the game is playing unless told otherwise.</summary>
    public class GameFSM
    {
        public static GameFSM Ins { get; } = new GameFSM();

        private object currentState = new GameStatePlaying();

        public bool IsCurrentState<T>() => currentState is T;
    }

    public class GameStatePlaying
    {
    }
}
