/*
 * Records which IQ-test questions have been asked by setting each asked id to true under the node
 * "lemonIQAskedQuestions", and picks the current question branch from that record. The branch
 * assets QB_1 to QB_8 are loaded from Resources, in that order, each time the current branch is
 * read. A question counts as unasked while FindChildNodeOrNull finds no child for its id.
 */
using System;
using System.Linq;
using LemonIQTest.GameDataTable;
using UnityEngine;
using VelvaLin.SaveGameSystem;

namespace LemonIQTest
{
    public enum IQHelpTypes
    {
        FiftyFifty,
        SkipQuestion,
        Hint,
        AddTime
    }

    public enum IQDifficultTypes
    {
        Easy,
        Normal,
        Hard
    }

    public static class LemonIQSaveUtils
    {
        public static SGNode GetSGNode(string key) => SG.GetNode(key);
    }

    public static class LemonIQSaveManager
    {
        public static readonly LemonIQGlobalSaveData GlobalSaveData = new LemonIQGlobalSaveData();
    }

    /// <summary>The questions asked so far (saved by id); the current category is the first branch QB_1...QB_8 with a question not yet asked (the last once all are).</summary>
    public class LemonIQGlobalSaveData
    {
        private static readonly Type[] branchTypes = { typeof(QB_1), typeof(QB_2), typeof(QB_3), typeof(QB_4), typeof(QB_5), typeof(QB_6), typeof(QB_7), typeof(QB_8) };

        private static SGNode AskedNode => LemonIQSaveUtils.GetSGNode("lemonIQAskedQuestions");

        public QuestionBranch CurrentCategoryBranchData
        {
            get
            {
                var branches = branchTypes.Select(type => (QuestionBranch)Resources.Load("LemonIQ/" + type.Name, type)).ToList();
                // The first branch with any unasked question wins; once every question in every
                // branch has been asked, none matches and the last loaded branch (QB_8) is
                // returned.
                return branches.FirstOrDefault(branch => branch.listQuestions.Exists(row => AskedNode.FindChildNodeOrNull(row.Id.ToString()) == null)) ?? branches.Last();
            }
        }

        public void AddQuestionRowIDToCurrentCategory(int id)
        {
            AskedNode.Set(id.ToString(), true);
        }
    }
}
