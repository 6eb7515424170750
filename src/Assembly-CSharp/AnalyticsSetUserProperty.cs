/*
 * Holds analytics user properties as static UserProperty fields and fills them from current game
 * state when SetAll runs. LogEvent in AnalyticsLogEventLibrary calls SetAll before each event
 * unless told not to. The values come from build settings and ad placement names, the open-game
 * counters, and the current coin and gem balances. Others are totals read from UEHistory by event
 * type and id, and the rewarded ad count also adds an achievement value.
 */
using DataSystem.Money;
using DataSystem.OpenGame;
using FacebookAppEvent;
using InGame.AchievementSystem;
using MiniGameRunner;
using SuperUnityBuild.BuildTool;
using VelvaLin.AdsSystem.AdsNetworks.Admobs.Ads;
using VelvaLin.AnalyticsSystem;
using VelvaLin.UserEventHistorySystem;

public static class AnalyticsSetUserProperty
{
	/// <summary>
	/// Each field pairs a property name with a default value; only the value is changed, and only
	/// when SetAll runs.
	/// </summary>
	private static readonly UserProperty<string> gameConfigId = new UserProperty<string>("GameConfigId", string.Empty);

	private static UserProperty<int> numberOfTimeOpenGame = new UserProperty<int>("SoLanMoGame", 0);

	private static UserProperty<int> numberOfDayOpenGame = new UserProperty<int>("SoNgayMoGame", 0);

	private static UserProperty<int> coin = new UserProperty<int>("Coin", 0);

	private static UserProperty<int> coinConsumed = new UserProperty<int>("CoinConsumed", 0);

	private static UserProperty<int> totalCoin = new UserProperty<int>("TotalCoin", 0);

	private static UserProperty<int> gem = new UserProperty<int>("Gem", 0);

	private static UserProperty<int> gemConsumed = new UserProperty<int>("GemConsumed", 0);

	private static UserProperty<int> totalGem = new UserProperty<int>("TotalGem", 0);

	private static UserProperty<int> totalRewardAdsWatched = new UserProperty<int>("TongSoAdsRewardXem", 0);

	private static UserProperty<int> totalInterstitialAdsWatched = new UserProperty<int>("TongSoAdsInterstitialXem", 0);

	public static void SetAll()
	{
		SetGameConfigId();
		SetSoLanVaSoNgayMoGame();
		SetCoin();
		SetCoinConsumed();
		SetTotalCoin();
		SetGem();
		SetGemConsumed();
		SetTotalGem();
		SetTotalRewardAdsWatched();
		SetTotalInterstitialAdsWatched();
	}

	private static void SetGameConfigId()
	{
		string configId = BuildTools.GetInstance<SuperUnityBuildSettings>().gameConfig.key;
		if (string.IsNullOrEmpty(configId))
		{
			configId = BuildTools.GetInstance<SuperUnityBuildSettings>().gameConfig.packageName;
		}
		// Both ad placement names are appended with '#', with a fixed marker used when a name is
		// null or empty. For example, key "abc", reward placement "R1" and no interstitial
		// placement give "abc#R1#No_placementName_Admob".
		configId = ((!string.IsNullOrEmpty(AdmobRewardAdsNetwork.placementName)) ? (configId + "#" + AdmobRewardAdsNetwork.placementName) : (configId + "#No_placementName_Admob"));
		configId = ((!string.IsNullOrEmpty(AdmobInterstitialAdsNetwork.placementName)) ? (configId + "#" + AdmobInterstitialAdsNetwork.placementName) : (configId + "#No_placementName_Admob"));
		gameConfigId.value = configId;
	}

	private static void SetSoLanVaSoNgayMoGame()
	{
		numberOfTimeOpenGame.value = OpenGameDI.NumberOfTimeOpenGame;
		numberOfDayOpenGame.value = OpenGameDI.NumberOfDayOpenGame;
	}

	private static void SetCoin()
	{
		// The cast to int drops any fraction, so a balance of 12.9 is stored as 12.
		coin.value = (int)MoneyDI.Coin.Amount;
	}

	private static void SetGem()
	{
		gem.value = (int)MoneyDI.Gem.Amount;
	}

	private static void SetCoinConsumed()
	{
		int consumed = (int)UEHistory.GetTotalAmount("money_minus", MoneyDI.Coin.Id);
		// A negative history total is stored as 0; the money_plus totals below have no such floor.
		if (consumed < 0)
		{
			consumed = 0;
		}
		coinConsumed.value = consumed;
	}

	private static void SetGemConsumed()
	{
		int consumed = (int)UEHistory.GetTotalAmount("money_minus", MoneyDI.Gem.Id);
		if (consumed < 0)
		{
			consumed = 0;
		}
		gemConsumed.value = consumed;
	}

	private static void SetTotalCoin()
	{
		totalCoin.value = (int)UEHistory.GetTotalAmount("money_plus", MoneyDI.Coin.Id);
	}

	private static void SetTotalGem()
	{
		totalGem.value = (int)UEHistory.GetTotalAmount("money_plus", MoneyDI.Gem.Id);
	}

	private static void SetTotalRewardAdsWatched()
	{
		// Starts from the history count of rewarded ads. It adds the achievement's GetFakeProcess
		// value only when the controller instance and its setAchievementCount both exist;
		// otherwise the history count alone is stored.
		int totalAdsWatched = (int)UEHistory.GetTotalAmount("ads_watched", "rewarded");
		ProgressAchievementController instance = Singleton<ProgressAchievementController>.Instance;
		if (instance != null)
		{
			if (instance.setAchievementCount != null)
			{
				totalAdsWatched += instance.setAchievementCount.achievement.GetFakeProcess();
			}
		}
		totalRewardAdsWatched.value = totalAdsWatched;
	}

	private static void SetTotalInterstitialAdsWatched()
	{
		// Counts interstitial ads from history alone, with no achievement value added.
		totalInterstitialAdsWatched.value = (int)UEHistory.GetTotalAmount("ads_watched", "interstitial");
	}
}
