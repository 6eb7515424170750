/*
 * Keeps per-mini-game win and loss counters in the save-game "tracking" node, in two child nodes
 * keyed by MiniGameId.ToString(). Each increase reads the current count through its getter, adds
 * one and writes it back, so the getters and setters must agree on the key. The totals add up
 * every child of the win or loss node.
 */
using UnityEngine;
using VelvaLin.SaveGameSystem;

namespace DataSystem
{
    public static class TrackingDI
    {
        #region Getter Save Data Nodes

        private const string tracking_key = "tracking";
        private static SGNode TrackingNode => SG.root[tracking_key];

        private const string miniGameNumberWin_key = "mini_game_number_win";
        private const string miniGameNumberLose_key = "mini_game_number_lose";
        
        private static SGNode MiniGameNumberWinNode => TrackingNode[miniGameNumberWin_key];
        private static SGNode MiniGameNumberLoseNode => TrackingNode[miniGameNumberLose_key];

        #endregion // Getter Save Data Nodes

        #region Mini Game

        public static void IncreaseMiniGameNumberWin(MiniGameId miniGameId)
        {
            int currentNumberOfTimeWin = GetMiniGameNumberWin(miniGameId);
            // Example: a stored 2 is read and 3 is written, and a first win reads the 0 fallback
            // and writes 1; the prefix ++ matters, since postfix would write the old value back.
            MiniGameNumberWinNode[miniGameId.ToString()] = ++ currentNumberOfTimeWin;
        }

        public static int GetMiniGameNumberWin(MiniGameId miniGameId)
        {
            // Passes 0 as the fallback for a game with no stored count, and the number is cast to
            // int.
            return (int)MiniGameNumberWinNode[miniGameId.ToString()].GetNumber(0);
        }

        public static int GetTotalMiniGameNumberWin()
        {
            int total = 0;

            var childsNode = MiniGameNumberWinNode.childsNode;
            foreach (var childNode in childsNode)
            {
                // Sums every child under the node, including any key that no longer matches a
                // current MiniGameId.
                total += (int)childNode.GetNumber(0);
            }

            return total;
        }

        public static void IncreaseMiniGameNumberLose(MiniGameId miniGameId)
        {
            int currentNumberOfTimeLose = GetMiniGameNumberLose(miniGameId);
            MiniGameNumberLoseNode[miniGameId.ToString()] = ++ currentNumberOfTimeLose;
        }

        public static int GetMiniGameNumberLose(MiniGameId miniGameId)
        {
            return (int)MiniGameNumberLoseNode[miniGameId.ToString()].GetNumber(0);
        }
        
        public static int GetTotalMiniGameNumberLose()
        {
            int total = 0;

            var childsNode = MiniGameNumberLoseNode.childsNode;
            foreach (var childNode in childsNode)
            {
                // Works the same way as the win total, over the loss node's children.
                total += (int)childNode.GetNumber(0);
            }

            return total;
        }

        #endregion // Mini Game
    }
}
