/*
 * Keeps the IQ test mode's saved state under one save-game node: help counts, a cycling difficulty
 * level, continue and first-play flags, and a running correct-answer count that
 * GetCurrentDifficult maps to a score threshold.
 */
using VelvaLin.SaveGameSystem;

namespace LemonIQTest
{
    public static class LemonIQModeDI
    {
        private const string lemonIQMode_key = "lemonIQMode";
        private const string difficultData_key = "difficultData_key";
        private const string continueGame_key = "continueGame";
        private const string iqPoint_key = "iqPoint";
        private const string iqCheckFirstPlay_key = "iqCheckFirstPlay";
        
        /// <summary>
        /// Looked up on each access; every member reads and writes child nodes under this one node.
        /// </summary>
        private static SGNode LemonIQDataNode => LemonIQSaveUtils.GetSGNode(lemonIQMode_key);

        public static int GetCurrentDifficult()
        {
            int correctAnswer = GetCurrentCorrentAnswer();
            // The asset is loaded on each call and the stored count indexes QuestMaxPoint
            // directly, so the count must stay below that array's length; with no asset at the
            // path the result is 0.
            return UnityEngine.Resources.Load<LemonIQResource>("DataTable/LemonIQResource") is LemonIQResource lemonIQResource
                ? lemonIQResource.QuestMaxPoint[correctAnswer]
                : 0;
        }

        public static void UpDifficultData()
        {
            var nodeFlow = LemonIQDataNode.GetOrAddNode(difficultData_key, (int)IQDifficultTypes.Easy);
            nodeFlow.value += 1;
            // Wraps rather than clamps: incrementing past Hard returns to Easy.
            if (nodeFlow.value > (int)IQDifficultTypes.Hard)
            {
                nodeFlow.value = (int)IQDifficultTypes.Easy;
            }
        }

        public static int GetHelpData(IQHelpTypes type)
        {
            // FiftyFifty is given a default of 3 uses and every other help type a default of 2.
            return IQHelpTypes.FiftyFifty == type ? LemonIQDataNode.GetOrAddNode(type.ToString(), 3).value
                : LemonIQDataNode.GetOrAddNode(type.ToString(), 2).value;
        }

        public static void MinusHelpData(IQHelpTypes type)
        {
            // SkipQuestion is never consumed, the count stops at zero, and a node fetched here
            // gets a default of 0 rather than GetHelpData's 3 or 2.
            if(type == IQHelpTypes.SkipQuestion) return;
            var nodeFlow = LemonIQDataNode.GetOrAddNode(type.ToString(), 0);
            if (nodeFlow.value <= 0) return;
            nodeFlow.value--;
            LemonIQDataNode.SetValue(type.ToString(), nodeFlow.value);
        }

        public static bool CheckContinueGame()
        {
            return LemonIQDataNode.GetOrAddNode(continueGame_key, true).value;
        }

        public static void SetContinueGame(bool value)
        {
            LemonIQDataNode.SetValue(continueGame_key, value);
        }

        public static int GetCurrentCorrentAnswer()
        {
            return LemonIQDataNode.GetOrAddNode(iqPoint_key, 0).value;
        }

        public static void SetCorrectAnswer(int value)
        {
            var nodeFlow = LemonIQDataNode.GetOrAddNode(iqPoint_key, 0);
            // Adds to the stored total rather than replacing it: a total of 4 and a value of 1
            // stores 5.
            LemonIQDataNode.SetValue(iqPoint_key, nodeFlow.value +  value);
        }

         public static bool FirstPlay
        {
            get
            {
                // Reads true until set otherwise.
                return LemonIQDataNode.GetOrAddNode(iqCheckFirstPlay_key, true).value;
            }
            set
            {
                LemonIQDataNode.SetValue(iqCheckFirstPlay_key, value);
            }
        }
    }
}
