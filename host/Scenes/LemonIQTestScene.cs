/*
 * Builds the Lemon IQ Test scene in code. Audio, ads, the loading screen if none exists, the
 * camera, a world-space background and a canvas come first. A full-screen rect then carries the
 * LemonIQManager, and its transform is the parent of every UI part built after it. Each part is
 * passed to the manager, the QuestionUI, the answer buttons or the jump scare by field name.
 * Because LemonIQManager is not taken by LemonRoundSetup.Round, the intro and counters are built
 * here by hand, and only the win and lose popups come from the shared setup.
 */
using DG.Tweening;
using Lemon;
using LemonIQTest.UI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.SceneTransitionerSystem;
using B = Host.Build;

namespace Host
{
    /// <summary>Lemon IQ Test: the manager over its UI (intro text, points, angry marks, knife button and number), the lemons (talking, purple, dead),
    /// the question (texts, countdown, six answer buttons Answer1..Answer6, help buttons Hint, AddTime, FiftyFifty), the red overlay, the jump scare,
    /// and the win (MultiReward / NoThanks, then Next / Home) and lose (Revive / NoThanks, then Replay / Home) popups. Questions: Resources "LemonIQ/QB_n".</summary>
    public static class LemonIQTestScene
    {
        public const string Name = ConstantKey.SCENE.LemonIQTest;

        public static void Build()
        {
            AudioSetup.Build();
            AdsSetup.Build();
            // The loading screen is created only when no default transitioner exists yet, so
            // starting this scene directly still has one.
            if (SceneTransitioner.Default == null)
                HomeScene.LoadingScreen();
            B.Camera();
            // The background is a SpriteRenderer outside the canvas. The manager receives it
            // together with both the default sprite and the red one.
            var bg = B.Add<SpriteRenderer>("Background");
            var defaultBG = Sprite.Blank("iq_bg");
            bg.sprite = defaultBG;
            var canvas = B.Canvas();

            var manager = B.Rect("LemonIQManager", canvas, 1080, 1920).gameObject.AddComponent<LemonIQManager>();
            var ui = manager.transform;
            B.Set(manager, "bg", bg);
            B.Set(manager, "defaultBG", defaultBG);
            B.Set(manager, "redBG", Sprite.Blank("iq_bg_red"));
            B.Set(manager, "introduceText", LemonRoundSetup.Text("Introduce", ui, "Welcome! Answer ten questions right before the lemon gets angry three times.", 0, 500));
            B.Set(manager, "pointCountText", LemonRoundSetup.Text("PointCount", ui, "", -300, 860));
            B.Set(manager, "angryCountText", LemonRoundSetup.Text("AngryCount", ui, "", 300, 860));
            // The knife count text starts at "2", while the knife button built further down starts
            // hidden.
            B.Set(manager, "knifeNumberText", LemonRoundSetup.Text("KnifeNumber", ui, "2", 400, -860));
            B.Set(manager, "glitchPP", B.Add<Colorful.Glitch>("Glitch"));

            var lemons = B.Rect("Lemons", ui, 600, 600, 0, 300);
            B.Set(manager, "lemonMove", lemons.gameObject.AddComponent<DOTweenAnimation>());
            // The plain lemon and the purple lemon share the Lemons rect that carries lemonMove.
            // The purple lemon's own parent is deactivated, so it starts hidden. The dying lemon
            // is parented to the UI root instead, outside Lemons.
            var lemon = Lemon("Lemon", lemons);
            var purpleParent = B.Rect("PurpleLemon", lemons, 600, 600);
            var purple = Lemon("Lemon", purpleParent);
            purpleParent.gameObject.SetActive(false);
            B.Set(manager, "lemonSpineAnim", lemon);
            B.Set(manager, "lemonPurpleSpineAnim", purple);
            B.Set(manager, "lemonDieSpineAnim", Lemon("DieLemon", ui));

            var question = B.Rect("Question", ui, 1080, 1000, 0, -400).gameObject.AddComponent<QuestionUI>();
            var q = question.transform;
            B.Set(question, "questContentText", LemonRoundSetup.Text("QuestionContent", q, "", 0, 400));
            B.Set(question, "questContent2Text", LemonRoundSetup.Text("QuestionContent2", q, "", 0, 300));
            B.Set(question, "timeText", LemonRoundSetup.Text("Time", q, "", 400, 450));
            B.Set(question, "questContentImage", B.Rect("QuestionImage", q, 300, 300, 0, 150).gameObject.AddComponent<Image>());
            var answers = B.Rect("Answers", q, 1000, 500, 0, -150);
            // A GridLayoutGroup positions its children when layout runs, so the coordinates
            // computed for the answers below are only their starting values.
            B.Set(question, "gridLayoutGroup", answers.gameObject.AddComponent<GridLayoutGroup>());
            var answerButtons = new AnswerButton[6];
            // This builds six buttons in 3 columns and 2 rows. x is -330, 0 or 330 from i % 3, and
            // y is 120 or -120 from i / 3. For example, Answer5 (i = 4) starts at (0, -120).
            for (int i = 0; i < 6; i++)
                answerButtons[i] = Answer("Answer" + (i + 1), answers, -330 + 330 * (i % 3), 120 - 240 * (i / 3));
            B.Set(question, "answerButton", answerButtons);
            B.Set(question, "deltaTimeShowChar", 0.02f);
            B.Set(question, "helpButtonHint", LemonRoundSetup.Button("Hint", q, "Hint", -350, -450));
            B.Set(question, "helpButtonAddTime", LemonRoundSetup.Button("AddTime", q, "+Time", 0, -450));
            B.Set(question, "helpButtonMinusAnswer", LemonRoundSetup.Button("FiftyFifty", q, "50/50", 350, -450));
            // The QuestionUI is given the same two lemon instances as the manager, so both
            // components act on one pair of Spine objects.
            B.Set(question, "lemonSpineAnim", lemon);
            B.Set(question, "lemonPurpleSpineAnim", purple);
            B.Set(question, "sound3sTimeOut", AudioSetup.Asset("iq_3s_time_out", "SFX", 3f));
            B.Set(question, "soundCalcu", AudioSetup.Asset("iq_calculate", "SFX"));
            B.Set(question, "soundLogic", AudioSetup.Asset("iq_logic", "SFX"));
            B.Set(question, "soundGeometry", AudioSetup.Asset("iq_geometry", "SFX"));
            B.Set(manager, "questionUI", question);

            var knife = MoneySetup.Button("Knife", ui, "Knife", -860);
            knife.gameObject.SetActive(false);
            B.Set(manager, "knifeButton", knife);
            B.Set(manager, "knifeButtonAnim", knife.gameObject.AddComponent<DOTweenAnimation>());
            B.Set(manager, "backHomeButton", LemonRoundSetup.Button("BackHome", ui, "Home", -400, 860));

            // The red overlay is a full-screen Image tinted red at 0.3 alpha. It starts inactive
            // and is passed as bgWhenHitKnife.
            var overlay = B.Rect("RedOverlay", ui, 1080, 1920).gameObject.AddComponent<Image>();
            overlay.sprite = Sprite.Blank("red_overlay");
            overlay.color = new Color(1, 0, 0, 0.3f);
            overlay.gameObject.SetActive(false);
            B.Set(manager, "bgWhenHitKnife", overlay);

            // The jump scare's body Image and its single DOTweenAnimation sit on the JumpScare
            // object itself, which starts inactive.
            var jumpScare = B.Rect("JumpScare", ui, 1080, 1920).gameObject.AddComponent<JumpScare>();
            jumpScare.body = jumpScare.gameObject.AddComponent<Image>();
            jumpScare.body.sprite = Sprite.Blank("jump_scare");
            B.Set(jumpScare, "animations", new[] { jumpScare.gameObject.AddComponent<DOTweenAnimation>() });
            jumpScare.gameObject.SetActive(false);
            B.Set(manager, "jumpScare", jumpScare);

            // Only the popups are shared here. The manager's winPopup and losePopup fields are
            // filled by name, which is why Popups accepts any MonoBehaviour.
            LemonRoundSetup.Popups(manager, canvas, LemonGameType.IQTest);

            B.Set(manager, "musicBG", AudioSetup.Asset("iq_music", "Music", 60f));
            B.Set(manager, "soundCorrectTeacher", AudioSetup.Asset("iq_correct_teacher", "SFX"));
            B.Set(manager, "soundCorrect", AudioSetup.Asset("iq_correct", "SFX"));
            B.Set(manager, "soundWrong", AudioSetup.Asset("iq_wrong", "SFX"));
            B.Set(manager, "soundWrongTeacher", AudioSetup.Asset("iq_wrong_teacher", "SFX"));
            B.Set(manager, "soundHitKnife", AudioSetup.Asset("iq_hit_knife", "SFX"));
            B.Set(manager, "soundWelCome", AudioSetup.Asset("iq_welcome", "SFX", 3f));
        }

        /// <summary>A Spine lemon (a SkeletonGraphic) with its skins and animations.</summary>
        static LemonSpineAnimation Lemon(string name, Transform parent)
        {
            // Each lemon is a 600 by 600 rect holding a SkeletonGraphic and a LemonSpineAnimation.
            // Its animation and skin names are set as plain strings, and all three lemons get the
            // same set.
            var go = B.Rect(name, parent, 600, 600).gameObject;
            go.AddComponent<SkeletonGraphic>();
            var lemon = go.AddComponent<LemonSpineAnimation>();
            lemon.idleAnim = "idle";
            lemon.talkAnim = "talk";
            lemon.eatAnim = "eat";
            lemon.coughAnim = "cough";
            lemon.JumpScareAnim = "jumpscare";
            lemon.dieAnim = "die";
            lemon.defaultSkin = "default";
            lemon.glassSkin = "glass";
            lemon.knifeSkin = "knife";
            lemon.purpleSkin = "purple";
            return lemon;
        }

        /// <summary>An answer button: its text, and its right, wrong and hint marks.</summary>
        static AnswerButton Answer(string name, Transform parent, float x, float y)
        {
            // An answer is a 300 by 200 rect with an Image, a Button and the AnswerButton. Its
            // text is centred in the rect.
            var rect = B.Rect(name, parent, 300, 200, x, y);
            rect.gameObject.AddComponent<Image>();
            rect.gameObject.AddComponent<Button>();
            var answer = rect.gameObject.AddComponent<AnswerButton>();
            B.Set(answer, "contentAnswer", LemonRoundSetup.Text("Text", rect, "", 0, 0));
            // The mark name, lowercased and followed by "Image", gives the field name, so
            // "Correct" fills correctImage. All three 80 by 80 marks sit at (110, 60), near the
            // top-right corner, overlapping each other.
            foreach (var mark in new[] { "Correct", "Wrong", "Hint" })
                B.Set(answer, mark.ToLowerInvariant() + "Image", B.Rect(mark, rect, 80, 80, 110, 60).gameObject.AddComponent<Image>());
            return answer;
        }
    }
}
