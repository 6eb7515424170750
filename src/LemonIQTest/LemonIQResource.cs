/*
 * Serialized asset holding the question table, a score table indexed by correct-answer count and
 * intro text; LemonIQModeDI loads it from Resources to pick a score threshold.
 */
using System.Collections.Generic;
using LemonIQTest.GameDataTable;
using UnityEngine;
using Random = UnityEngine.Random;

namespace LemonIQTest
{
    [CreateAssetMenu(fileName = nameof(LemonIQResource), menuName = "GameData/Resource/" + nameof(LemonIQResource))]
    public class LemonIQResource : ScriptableObject
    {
        [SerializeField] private LemonQuestionTable questionTable;
        [SerializeField, Header("Score Set Up")] private int[] questMaxPoint;
        [SerializeField] private string introduceText;
        
        public LemonQuestionTable QuestionTable => questionTable;
        public string IntroduceText => introduceText;
        public int[] QuestMaxPoint => questMaxPoint;

        /// <summary>
        /// Delegates to LemonIQModeDI, which reads QuestMaxPoint from the asset loaded at
        /// DataTable/LemonIQResource, not necessarily from this instance.
        /// </summary>
        public int PointsTarget()
        {
            return LemonIQModeDI.GetCurrentDifficult();
        }

        /// <summary>
        /// Returns null whatever its arguments.
        /// </summary>
        [System.Obsolete]
        public List<LemonQuestionRow> QuestionRowList(int count, bool randomAll)
        {
            return null;
        }
        
        [System.Obsolete]
        public List<LemonQuestionRow> QuestionRowList(int count)
        {
            return null;
        }
    }
}
