/*
 * Holds the IQ Test question data types. An abstract ScriptableObject holds a question list, and
 * eight empty subclasses give each branch a concrete asset type. Alongside are category, type and
 * difficulty enums and three serializable rows that store only an id.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LemonIQTest.GameDataTable
{
    /// <summary>A category of the IQ Test: a branch asset (Resources "LemonIQ/QB_n") with its questions.</summary>
    public abstract class QuestionBranch : ScriptableObject
    {
        /// <summary>
        /// Starts empty, so a new branch asset never holds a null list.
        /// </summary>
        public List<LemonQuestionRow> listQuestions = new List<LemonQuestionRow>();
    }

    /// <summary>
    /// QuestionBranch is abstract and can't be instantiated, so each branch asset is one of these
    /// subclasses, which add no members.
    /// </summary>
    public class QB_1 : QuestionBranch { }
    public class QB_2 : QuestionBranch { }
    public class QB_3 : QuestionBranch { }
    public class QB_4 : QuestionBranch { }
    public class QB_5 : QuestionBranch { }
    public class QB_6 : QuestionBranch { }
    public class QB_7 : QuestionBranch { }
    public class QB_8 : QuestionBranch { }

    public enum QuestionCategorys
    {
        Calculate,
        Logic,
        Geometry
    }

    public enum QuestionTypes
    {
        Text,
        Image
    }

    public enum QuestionDifficulty
    {
        Easy,
        Normal,
        Hard
    }

    /// <summary>Questions of other layouts: each points at its question in LemonQuestionTable by id.</summary>
    [System.Serializable]
    public class LemonQuestionBigImageRow
    {
        /// <summary>
        /// Private and serialized, so only serialization sets it; Id reads it.
        /// </summary>
        [SerializeField] private int id;
        public int Id => id;
    }

    [System.Serializable]
    public class LemonQuestionSeriesRow
    {
        [SerializeField] private int id;
        public int Id => id;
    }

    [System.Serializable]
    public class LemonQuestionTorchRow
    {
        [SerializeField] private int id;
        public int Id => id;
    }
}
