namespace TomatoJigsaw
{
    /// <summary>Whether a completed board is the picture: each piece in its own cell.</summary>
    public static class WinConditionManager
    {
        public static void CheckWinCondition(JigsawBoard board, out bool isFitRule)
        {
            isFitRule = board.CheckCompleted();
            for (int i = 0; isFitRule && i < board.JigsawPieces.Length; i++)
                isFitRule = board.JigsawPieces[i].Index == i;
        }
    }
}
