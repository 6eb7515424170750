using System;
using System.IO;
using System.Linq;
using DataSystem;
using DataSystem.Money;
using Host;
using LemonIQTest;
using LemonIQTest.GameDataTable;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VelvaLin.SaveGameSystem;
using Xunit;

namespace Game.Tests
{
    public class LemonIQTests
    {
        readonly Player p = new Player();

        static void Fresh(Action test) => Play.WithFreshData(test);

        void Run(params string[] commands)
        {
            foreach (var c in commands)
                p.Run(c);
        }

        /// <summary>
        /// Player.Find gives null for an object not on screen, so Text on a hidden name throws;
        /// check Shown first where the object may be absent.
        /// </summary>
        static string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;

        static bool Shown(string name) => Player.Find(name) != null;

        /// <summary>
        /// Reads track 0 only, and throws if nothing is playing on it.
        /// </summary>
        static string Anim(string path) => Player.Find(path).GetComponent<SkeletonGraphic>().AnimationState.GetCurrent(0).AnimationName;

        /// <summary>The question on screen, as the data has it.</summary>
        static LemonQuestionRow Row() => Enumerable.Range(1, 24).Select(LemonQuestionTable.GetLemonQuestion).First(row => row.QuestionContent == Text("QuestionContent"));

        static string Right() => "Answer" + Row().AnswerCorrect;

        /// <summary>
        /// AnswerCorrect % 2 + 1 maps 1→2, 2→1, 3→2, 4→1 and so on, so it never equals the right
        /// index and always names Answer1 or Answer2.
        /// </summary>
        static string Wrong() => "Answer" + (Row().AnswerCorrect % 2 + 1);

        /// <summary>Loads the scene, waits out the intro and the question's typing.</summary>
        void Open()
        {
            SceneManager.LoadNow(LemonIQTestScene.Name);
            Run("wait 7");
        }

        /// <summary>Answers right until the round is won (the next question comes 5 s after each answer).</summary>
        void Win()
        {
            // Ten right answers reach the "/10" in PointCount. Each 7 s wait outlasts the 5 s gap,
            // so Right() reads the new question.
            for (int i = 0; i < 10; i++)
                Run("click " + Right(), "wait 7");
        }

        /// <summary>Answers wrong until the round is lost.</summary>
        void Lose()
        {
            // Three wrong answers give the three angry marks that lose the round.
            for (int i = 0; i < 3; i++)
                Run("click " + Wrong(), "wait 7");
        }

        // job 1: home → Play → Lemon → IQTest; the intro of the first category (QB_1), then a question of it with its answers and countdown
        [Fact]
        public void Opens_from_home_with_the_intro_then_a_question_with_answers_and_countdown()
        {
            Fresh(() =>
            {
                Play.Scene(HomeScene.Build);
                Run("click Play", "wait 1", "click Lemon", "wait 1.5", "click IQTest", "wait 2.5");
                Assert.Equal(LemonIQTestScene.Name, SceneManager.GetActiveScene().name);
                Assert.True(Shown("Introduce") && Shown("PurpleLemon"));
                Assert.False(Shown("Question"));
                Run("wait 6");
                Assert.False(Shown("Introduce") || Shown("PurpleLemon"));
                var row = Row();
                Assert.Contains(row, Resources.Load<QB_1>("LemonIQ/QB_1").listQuestions.Select(r => LemonQuestionTable.GetLemonQuestion(r.Id)));
                var answers = new[] { row.Answer1, row.Answer2, row.Answer3, row.Answer4, row.Answer5, row.Answer6 };
                for (int i = 0; i < 6; i++)
                    Assert.Equal(answers[i] == "" ? null : answers[i], Shown("Answer" + (i + 1)) ? Text($"Answer{i + 1}/Text") : null);
                int time = int.Parse(Text("Time"));
                Run("wait 2");
                // The countdown drops one per second, e.g. 20 becomes 18 after the 2 s wait.
                Assert.Equal(time - 2, int.Parse(Text("Time")));
                // The count is rich text, read as "0/10". Later checks match only the leading
                // count, e.g. StartsWith("1<").
                Assert.Equal("0<size=65>/<size=90>10", Text("PointCount"));
            });
        }

        // job 1: the current category is the first branch with a question not yet asked; from QB_5 on the scene opens without the intro
        [Fact]
        public void Category_moves_on_once_its_questions_are_asked_and_from_QB_5_opens_without_intro()
        {
            Fresh(() =>
            {
                var save = LemonIQSaveManager.GlobalSaveData;
                // Asking ids 1 to 3 uses up QB_1, so the current category moves to QB_2.
                for (int id = 1; id <= 3; id++)
                    save.AddQuestionRowIDToCurrentCategory(id);
                Assert.IsType<QB_2>(save.CurrentCategoryBranchData);
                for (int id = 4; id <= 12; id++)
                    save.AddQuestionRowIDToCurrentCategory(id);
                // Twelve asked questions use up QB_1 to QB_4.
                Assert.IsType<QB_5>(save.CurrentCategoryBranchData);
                SceneManager.LoadNow(LemonIQTestScene.Name);
                // A 2 s wait is far shorter than the intro, so a question already on screen shows
                // the intro was skipped.
                Run("wait 2");
                Assert.False(Shown("PurpleLemon"));
                Assert.InRange(Row().Id, 13, 15);
            });
        }

        // job 2: right → a point and the lemon laughs; wrong → an angry mark, the red overlay and the purple lemon; each time the next question follows; time out counts as wrong
        [Fact]
        public void Right_and_wrong_answers_and_time_out()
        {
            Fresh(() =>
            {
                Open();
                var right = Right();
                // 0.1 s reads the answer's effects well before the next question comes at 5 s.
                Run("click " + right, "wait 0.1");
                Assert.StartsWith("1<", Text("PointCount"));
                Assert.Equal("talk", Anim("Lemons/Lemon"));
                Assert.True(Shown(right + "/Correct"));
                Run("wait 7");
                Assert.False(Shown(right + "/Correct"));
                var wrong = Wrong();
                Run("click " + wrong, "wait 0.1");
                Assert.StartsWith("1<", Text("AngryCount"));
                Assert.StartsWith("1<", Text("PointCount"));
                // Right() still reads the same question, so the right answer's Correct mark shows
                // beside the Wrong mark.
                Assert.True(Shown("RedOverlay") && Shown("PurpleLemon") && Shown(wrong + "/Wrong") && Shown(Right() + "/Correct"));
                Assert.False(Shown("Lemons/Lemon"));
                Run("wait 7");
                Assert.True(Shown("Lemons/Lemon"));
                Assert.False(Shown("PurpleLemon"));
                // Twelve seconds without a click let the countdown run out, which adds an angry
                // mark like a wrong answer.
                Run("wait 12");
                Assert.StartsWith("2<", Text("AngryCount"));
                Assert.True(Shown(Right() + "/Correct"));
            });
        }

        // job 3: ten points → the win popup with its coins, added to the wallet; Next starts again, Home goes home; three angry marks → the lose popup, Replay starts again
        [Fact]
        public void Ten_points_win_coins_Next_and_Home_three_angry_marks_lose_and_Replay()
        {
            Fresh(() =>
            {
                Play.Scene(HomeScene.Build);
                Open();
                // Coins are read before the win, so the reward shows as +100 in the wallet.
                decimal coins = MoneyDI.GetAmount(MoneyType.Coin);
                Win();
                Assert.True(Shown("PopupWinLemonClone"));
                Assert.Equal("+100", Text("TextCoinReward"));
                Assert.Equal(coins + 100, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal(1, TrackingDI.GetMiniGameNumberWin(MiniGameId.LemonIQTest));
                Run("click NoThanks", "wait 0.1", "click Next", "wait 2");
                Assert.False(Shown("PopupWinLemonClone"));
                Assert.StartsWith("0<", Text("PointCount"));
                // Right() finds the row by the text on screen, so this proves a new question is
                // showing after Next.
                Assert.True(Shown(Right()));

                Lose();
                Assert.True(Shown("PopupLoseLemonClone"));
                Run("click NoThanks", "wait 0.1", "click Replay", "wait 2");
                Assert.False(Shown("PopupLoseLemonClone"));
                Assert.StartsWith("0<", Text("AngryCount"));
                Assert.False(Shown("RedOverlay"));
                Run("click " + Right(), "wait 0.1");
                Assert.StartsWith("1<", Text("PointCount"));

                Run("wait 7");
                Lose();
                Run("click NoThanks", "wait 0.1", "click Home", "wait 3");
                Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
            });
        }

        // issue 21: the on-screen Home button goes home
        [Fact]
        public void The_Home_button_goes_home()
        {
            Fresh(() =>
            {
                Play.Scene(HomeScene.Build);
                Run("click Play", "wait 1", "click Lemon", "wait 1.5", "click IQTest", "wait 2.5");
                Assert.Equal(LemonIQTestScene.Name, SceneManager.GetActiveScene().name);
                Run("click BackHome", "wait 3");
                Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
            });
        }

        // issue 21: started on its own (as --scene does), lose → NoThanks → Home goes home behind the scene's own loading screen
        [Fact]
        public void Started_on_its_own_the_lose_popup_Home_goes_home()
        {
            Fresh(() =>
            {
                Open();
                Lose();
                Run("click NoThanks", "wait 0.1", "click Home", "wait 3");
                Assert.Equal(HomeScene.Name, SceneManager.GetActiveScene().name);
            });
        }

        // job 4: each help spends a charge once per question (hint marks the right answer, add time adds 10 s, 50/50 hides two wrong answers), is disabled at zero; charges kept across a restart
        [Fact]
        public void Help_buttons_spend_their_charges_kept_across_a_restart()
        {
            Fresh(() =>
            {
                Open();
                // All three helps are used on one question.
                Run("click Hint", "click AddTime", "click FiftyFifty", "wait 0.1");
                Assert.True(Shown(Right() + "/Hint"));
                // The remaining time plus the 10 s added lands between 15 and 20.
                Assert.InRange(int.Parse(Text("Time")), 15, 20);
                Assert.Equal(2, Enumerable.Range(1, 6).Count(i => Shown("Answer" + i)));
                Assert.True(Shown(Right()));
                // Each help works once per question, so all three buttons are disabled until the
                // next one.
                Assert.All(new[] { "Hint", "AddTime", "FiftyFifty" }, b => Assert.False(Player.Find(b).GetComponent<Button>().interactable));
                Run("click " + Right(), "wait 7", "click Hint", "wait 0.1");
                // Charges start at Hint 2, AddTime 2 and FiftyFifty 3: Hint spent twice leaves 0,
                // the others spent once leave 1 and 2.
                Assert.Equal(0, LemonIQModeDI.GetHelpData(IQHelpTypes.Hint));
                Assert.Equal(1, LemonIQModeDI.GetHelpData(IQHelpTypes.AddTime));
                Assert.Equal(2, LemonIQModeDI.GetHelpData(IQHelpTypes.FiftyFifty));
                Run("click " + Right(), "wait 7");
                // On the next question Hint stays disabled at zero charges, while AddTime with 1
                // left is enabled again.
                Assert.False(Player.Find("Hint").GetComponent<Button>().interactable);
                Assert.True(Player.Find("AddTime").GetComponent<Button>().interactable);

                // Quitting and re-initialising the save shows the charges come back from storage.
                Engine.Quit();
                SaveGame.Init();
                Assert.Equal(0, LemonIQModeDI.GetHelpData(IQHelpTypes.Hint));
                Assert.Equal(1, LemonIQModeDI.GetHelpData(IQHelpTypes.AddTime));
                Assert.Equal(2, LemonIQModeDI.GetHelpData(IQHelpTypes.FiftyFifty));
            });
        }

        // job 5: Multiply on the win popup opens the rewarded ad; Finish multiplies the reward (x3), Skip does not
        [Fact]
        public void Multiply_by_ad_Finish_multiplies_the_reward_Skip_does_not()
        {
            Fresh(() =>
            {
                Open();
                Win();
                // Read after the win, so this already includes the first 100.
                decimal coins = MoneyDI.GetAmount(MoneyType.Coin);
                Run("wait 1", "click MultiReward", "wait 0.5");
                Assert.True(Shown("FakeAdsFullScreen"));
                Run("click Skip", "wait 0.5");
                Assert.Equal(coins, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal("+100", Text("TextCoinReward"));
                Run("wait 11", "click MultiReward", "wait 0.5", "click Finish", "wait 0.5");
                // Finish makes the reward 100 × 3 = 300 shown. The wallet gains only 200 more,
                // since 100 was added at the win.
                Assert.Equal(coins + 200, MoneyDI.GetAmount(MoneyType.Coin));
                Assert.Equal("+300", Text("TextCoinReward"));
            });
        }
    }
}
