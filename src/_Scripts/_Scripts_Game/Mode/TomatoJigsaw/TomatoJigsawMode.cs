/*
 * Runs one level-based jigsaw minigame scene by wiring UI buttons, popups and jigsaw-controller
 * events to a finite-state graph of lobby, pre-playing, playing, pre-win, win, pre-lose and lose
 * states. The play button enters pre-playing, which builds the puzzle for currentLevel, refills
 * the move budget and moves straight on to playing. Each placement event from the jigsaw
 * controller either ends the round through the win check or spends one move, losing at zero. The
 * win and lose states play a timed sequence, return to the lobby and open a popup. The popup
 * buttons show an interstitial ad and then replay, advance a level or leave to the Home scene.
 */
using AppsFlyerSDK;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin;
using VelvaLin.AdsSystem;
using VelvaLin.AudioSystem;
using VelvaLin.FsmSystem;
using VelvaLin.TabSystem;
using VelvaLin.TimerSystem;
using System.Numerics;
using Firebase.Analytics;
using MoneyDisplayerSystem;
using DataSystem;
using DataSystem.Money;
using TomatoJigsaw.UI;
using Lemon;
using Color = UnityEngine.Color;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

namespace TomatoJigsaw
{
	public class TomatoJigsawMode : MonoBehaviour
	{
		[SerializeField] private FsmGraph mainGraph;
		/// <summary>
		/// Read from the player's saved data for this mode in Awake, and incremented locally by
		/// PlayNextLevel.
		/// </summary>
		[SerializeField] private int currentLevel;
		[SerializeField] private JigsawController jigsawController;
		[SerializeField] private JigsawPieceSandBox jigsawSandbox;
		/// <summary>
		/// The move budget copied into currentNumberMove at the start of every round.
		/// </summary>
		[SerializeField] private int maxNumberMove;
		[SerializeField] private int currentNumberMove;
		
		[Header("Screen point to set transform of jigsawSandBox")]
		[SerializeField] private RectTransform jigsawSandboxPointRelativeScreen;
		
		[Header("Lobby UI")] 
		[SerializeField] private TextMeshProUGUI textLevel;
		[SerializeField] private Button buttonBack;
		[SerializeField] private Button buttonPlay;
		[SerializeField] private MoneyDisplayer coinDisplayer;

		[Header("Playing UI")] 
		[SerializeField] private GameObject lobbyUI;
		[Header("Playing Panel")] 
		[SerializeField] private GameObject playingUI;
		[SerializeField] private TextMeshProUGUI textMoveCounter;
		[SerializeField] private Button buttonAddMove;
		[SerializeField] private Image imagePreviewAnswer;
		
		[Header("Lose UI")] 
		[SerializeField] private GameObject loseUI;
		[SerializeField] private PopupLoseTomatoJigsawMode popupLose;

		[SerializeField] private TextMeshProUGUI textOutOfMove;
		[SerializeField] private JumpScare jumpScare;

		[Header("Win UI")] 
		[SerializeField] private PopupWinTomatoJigsawMode popupWin;
		
		[Header("Audio")] 
		[SerializeField] private AudioAsset bgMusic;
		[SerializeField] private AudioAsset winSfx;
		[SerializeField] private AudioAsset audioFlipCard;
		
		private const string modeName = "tomato_jigsaw_mode";
		private const string STATE_NAME_playing = "playing";
		/// <summary>
		/// Coins granted once per win, and also shown as text in the win popup.
		/// </summary>
		private const int coinReward_Win = 10;
		
		private AudioSourceController ascBgMusic;
		
		public JigsawBoard JigsawBoard => jigsawController.JigsawBoard;
		private Camera CurrentCamera => Camera.main;

		private void Awake()
		{
			// The level, move counter and sandbox position are set here, before Start builds and
			// starts the state graph.
			currentLevel = Player.Level.GetCurrentModeData(modeName).CurrentLevel;
			UpdateMoveCounter();
			UpdateJigsawSandboxTransform();
			jigsawController.OnPutPieceInGrid_WithNewPosInGrid += JigsawController_OnPutPieceInGrid_WithNewPosInGrid;
		}

		private void Start()
		{
			buttonBack.onClick.AddListener(ButtonBack_OnClick);
			buttonPlay.onClick.AddListener(ButtonPlay_OnClick);
			buttonAddMove.onClick.AddListener(ButtonAddMove_OnClick);
			
			popupLose.ClickReplay += PopupLose_ClickReplay;
			popupLose.ClickHome += PopupLose_ClickHome;
			
			popupWin.ClickNext += PopupWin_ClickNext;
			popupWin.ClickHome += PopupWin_ClickHome;
			
			InitMainGraph();
			
			// The graph is started after a 0.1 second delay rather than directly in Start.
			this.CybDelayExecute(0.1f,()=> mainGraph.Start());
		}

		/// <summary>
		/// Creates one component per state and builds the graph from them, then attaches the enter,
		/// exit and update handlers.
		/// </summary>
		private void InitMainGraph()
		{
			var compLobby = FsmGraph.CreateComponent(FsmStateUtils.LOBBY);
			var compPrePlaying = FsmGraph.CreateComponent(FsmStateUtils.PRE_PLAYING);
			var compPlaying = FsmGraph.CreateComponent(FsmStateUtils.PLAYING);
			var compPreLose = FsmGraph.CreateComponent(FsmStateUtils.PRE_LOSE);
			var compPreWin = FsmGraph.CreateComponent(FsmStateUtils.PRE_WIN);
			var compWin = FsmGraph.CreateComponent(FsmStateUtils.WIN);
			var compLose = FsmGraph.CreateComponent(FsmStateUtils.LOSE);
		
			mainGraph = new FsmGraph(
				compLobby,
				compPrePlaying,
				compPlaying, compPreLose, compPreWin, compWin, compLose);
		
		
			compLobby.OnStateEnter += Lobby_OnStateEnter;
			compLobby.OnStateExit += Lobby_OnStateExit;
			
			compPrePlaying.OnStateEnter += PrePlaying_OnStateEnter;
			
			compPlaying.OnStateEnter += Playing_OnStateEnter;
			compPlaying.OnStateExit += Playing_OnStateExit;
			compPlaying.OnStateUpdate += Playing_OnStateUpdate;
			
			compPreLose.OnStateEnter += PreLose_OnStateEnter;
			
			compPreWin.OnStateEnter += PreWin_OnStateEnter;
			
			compWin.OnStateEnter += Win_OnStateEnter;
			
			compLose.OnStateEnter += Lose_OnStateEnter;
		}
		
		#region STATE_Tomato_jigsaw_mode
		private void Lobby_OnStateEnter()
		{
			// Removes the puzzle of the previous round, so returning to the lobby after a win or a
			// loss leaves no pieces on the board.
			jigsawController.ClearInstance();
			
			textLevel.text = $"Level {currentLevel}";
			
			lobbyUI.SetActive(true);
			playingUI.SetActive(false);
			loseUI.SetActive(false);
			
			coinDisplayer.SetValue(MoneyDI.GetAmount(MoneyType.Coin));
		}

		private void Lobby_OnStateExit()
		{
			lobbyUI.SetActive(false);
		}

		
		/// <summary>
		/// A transient state: it prepares a fresh round and immediately switches to playing, so
		/// replay and next level both pass through here.
		/// </summary>
		private void PrePlaying_OnStateEnter()
		{
			jigsawController.CreatePuzzle(currentLevel);
			textLevel.text = $"Level {currentLevel}";
			jigsawSandbox.Reset();
			// The budget is refilled before UpdateMoveCounter, so the label shows the full count
			// when play begins.
			currentNumberMove = maxNumberMove;
			UpdateMoveCounter();
			mainGraph.ChangeState(STATE_NAME_playing);
		}
		
		private void Playing_OnStateEnter()
		{
			playingUI.SetActive(true);
		}

		private void Playing_OnStateExit()
		{
			playingUI.SetActive(false);
		}

		private void Playing_OnStateUpdate()
		{
			
		}

		/// <summary>
		/// Pre-lose and pre-win only forward to their final states; callers always enter through
		/// these instead of targeting win or lose directly.
		/// </summary>
		private void PreLose_OnStateEnter()
		{
			mainGraph.ChangeState(FsmStateUtils.LOSE);
		}

		private void PreWin_OnStateEnter()
		{
			mainGraph.ChangeState(FsmStateUtils.WIN);
		}
		
		/// <summary>
		/// The pieces pulse one after another, each taking 0.5 seconds to grow and 0.5 seconds to
		/// shrink back, between a 0.5 second lead-in and a 0.25 second tail. For example, 4 pieces
		/// give 0.5 + 4 × 1.0 + 0.25 = 4.75 seconds before the reward runs.
		/// </summary>
		private void Win_OnStateEnter()
		{
			var sequence = DOTween.Sequence();
			sequence.AppendInterval(0.5f);
			
			foreach (var jigsawPiece in JigsawBoard.JigsawPieces)
			{
				var pieceTransform = jigsawPiece.transform;
				
				sequence.Append(pieceTransform.DOScale(1.25f, 0.5f));
				sequence.Append(pieceTransform.DOScale(1, 0.5f));
			}
			
			sequence.AppendInterval(0.25f);
			
			sequence.OnComplete(() =>
			{
				MoneyDI.PlusMoney(MoneyType.Coin, coinReward_Win, modeName, "win");
				TrackingDI.IncreaseMiniGameNumberWin(MiniGameId.TomatoJigsaw);
				// The switch to the lobby clears the puzzle and shows the lobby UI before the win
				// popup opens.
				mainGraph.ChangeState(FsmStateUtils.LOBBY);
				popupWin.Show();
				popupWin.SetTextRewardCoin($"{coinReward_Win}");
				
				AnalyticsLogEventLibrary.WinTomato_Jigsaw(currentLevel);
				AppsFlyer.sendEvent("af_tutorial_completion", new Dictionary<string, string>
				{
					{ "level", $"\"{currentLevel}\"" }
				});
				
				AudioManager.Instance.PlaySfx(winSfx);
			});
		}
		
		private void Lose_OnStateEnter()
		{
			AnalyticsLogEventLibrary.LoseTomato_Jigsaw(currentLevel);
			
			JumpScare();
			
			return;
			
			void JumpScare()
			{
				// Any running tweens are completed at once, so no win pulse or other animation is
				// still playing during the jump scare.
				DOTween.CompleteAll();
				VelvaLin.AudioSystem.AudioManager.Instance.StopAllSounds();
				if(jumpScare is not null)
					jumpScare.gameObject.SetActive(true);
				textOutOfMove.gameObject.SetActive(true);
				// After 4 seconds the overlay is hidden and the lobby is entered. loseUI is
				// enabled only after that switch because Lobby_OnStateEnter hides it.
				this.CybDelayExecute(4, () =>
				{
					if (jumpScare is not null)
						jumpScare.gameObject.SetActive(false);
					textOutOfMove.gameObject.SetActive(false);
					mainGraph.ChangeState(FsmStateUtils.LOBBY);
					loseUI.SetActive(true);

					popupLose.Show(currentLevel);
				});
			}
		}
		#endregion

		#region JIGSAW_CONTROLLER_HANDLER

		/// <summary>
		/// Called after each placement in the grid. A placement that completes the board does not
		/// use up a move; WinConditionManager then decides between win and loss.
		/// </summary>
		private void JigsawController_OnPutPieceInGrid_WithNewPosInGrid()
		{
			if (JigsawBoard.CheckCompleted())
			{
				bool isFitRule;
				WinConditionManager.CheckWinCondition(jigsawController.JigsawBoard, out isFitRule);
				
				if (isFitRule == true)
					mainGraph.ChangeState(FsmStateUtils.PRE_WIN);
				else
					mainGraph.ChangeState(FsmStateUtils.PRE_LOSE);
				
				return;
			}
			
			// Only placements that leave the board incomplete use a move. With maxNumberMove 3,
			// the third such placement brings the counter to 0 and triggers the loss path, and the
			// flip sound plays only while moves remain.
			currentNumberMove--;
			
			UpdateMoveCounter();
			
			if (currentNumberMove <= 0)
				mainGraph.ChangeState(FsmStateUtils.PRE_LOSE);
			else
				AudioManager.Instance.PlaySfx(audioFlipCard);
		}

		#endregion
		
		#region BUTTON

		private void ButtonBack_OnClick()
		{
			FirebaseAnalytics.LogEvent("tomato_jigsaw_mode_exit_game");
			
			SceneManagement
				.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home);
		}
		

		private void ButtonPlay_OnClick()
		{
			mainGraph.ChangeState(FsmStateUtils.PRE_PLAYING);
		}

		/// <summary>
		/// Watches a rewarded ad and adds 2 moves only when the result is Completed. Any other
		/// result leaves the counter unchanged.
		/// </summary>
		private void ButtonAddMove_OnClick()
		{
			var adWaitToken = new WaitToken<ShowRewardedResult>();
			adWaitToken.OnComplete += (wt) =>
			{
				if (wt.Result == RewardedShowResult.Completed)
				{
					currentNumberMove += 2;
					UpdateMoveCounter();
				}
			};
			
			AdsManager
				.ShowRewardedWithLoading(adWaitToken);
		}
		
		#endregion

		#region Popup ButtonHandler
		/// <summary>
		/// Each popup button shows an interstitial ad and runs its action from the token's
		/// OnComplete callback, so the action waits on the ad flow.
		/// </summary>
		private void PopupLose_ClickReplay()
		{
			FirebaseAnalytics.LogEvent("k_jigsaw_mode_replay_game");
			
			var interstitialToken = new WaitToken<ShowInterstitialResult>();
			AdsManager.ShowInterstitialWithLoading(interstitialToken);
			interstitialToken.OnComplete += (wt) => ReplayGame();
		}

		private void PopupLose_ClickHome()
		{
			FirebaseAnalytics.LogEvent("tomato_jigsaw_mode_exit_game");
			
			var interstitialToken = new WaitToken<ShowInterstitialResult>();
			AdsManager.ShowInterstitialWithLoading(interstitialToken);
			interstitialToken.OnComplete += (wt) => BackToHome();
		}

		private void PopupWin_ClickNext()
		{
			FirebaseAnalytics.LogEvent("tomato_jigsaw_mode_play_next_level");
			
			var interstitialToken = new WaitToken<ShowInterstitialResult>();
			AdsManager.ShowInterstitialWithLoading(interstitialToken);
			interstitialToken.OnComplete += (wt) => PlayNextLevel();
		}
		
		private void PopupWin_ClickHome()
		{
			FirebaseAnalytics.LogEvent("tomato_jigsaw_mode_exit_game");
			
			var interstitialToken = new WaitToken<ShowInterstitialResult>();
			AdsManager.ShowInterstitialWithLoading(interstitialToken);
			interstitialToken.OnComplete += (wt) => BackToHome();
		}
		
		/// <summary>
		/// Closing the popup first and re-entering pre-playing rebuilds the same level with a full
		/// move budget.
		/// </summary>
		private void ReplayGame()
		{
			popupLose.Window.CloseWindow();
			
			mainGraph.ChangeState(FsmStateUtils.PRE_PLAYING);
		}
		
		/// <summary>
		/// The level advances before pre-playing, so the new puzzle is built for the next level.
		/// Progress is saved only when this level is higher than the stored highest level, so
		/// replaying older levels does not overwrite it.
		/// </summary>
		private void PlayNextLevel()
		{
			popupWin.Window.CloseWindow();
			
			currentLevel++;
			
			mainGraph.ChangeState(FsmStateUtils.PRE_PLAYING);
			
			var jsMode = Player.Level.GetCurrentModeData(modeName);

			if (jsMode != null && jsMode.HighestLevel < currentLevel)
			{
				Player.Level.SetCurrentLevel(modeName, currentLevel);
				Player.Level.SaveGame();
			}
		}

		/// <summary>
		/// Records the current level for this mode before the Home scene is loaded.
		/// </summary>
		private void BackToHome()
		{
			Player.Level.SetCurrentLevel(modeName, currentLevel);
			
			SceneManagement
				.LoadSceneAndLoadingScreen(ConstantKey.SCENE.Home);
		}
		
		#endregion

		private void UpdateMoveCounter()
		{
			textMoveCounter.text = currentNumberMove.ToString();
		}

		/// <summary>
		/// Treats the rect's position as a screen coordinate and places the sandbox at that point,
		/// projected 10 units in front of the main camera.
		/// </summary>
		private void UpdateJigsawSandboxTransform()
		{
			Vector3 point = jigsawSandboxPointRelativeScreen.position;
			Vector3 searchedPoint = CurrentCamera.ScreenToWorldPoint(new Vector3(point.x, point.y, 10));
			
			jigsawSandbox.transform.position = searchedPoint;
		}
	}
}
