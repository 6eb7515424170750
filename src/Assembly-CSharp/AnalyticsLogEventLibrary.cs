/*
 * Turns gameplay, currency and ad moments into named analytics events. Helpers with a body build
 * an event name, sometimes with a level, amount or placement inside it. They pass one parameter or
 * a dictionary to a private LogEvent overload, and every overload turns its input into a list of
 * ParameterObject and forwards it to the list overload. That overload refreshes user properties
 * through AnalyticsSetUserProperty.SetAll unless told not to. It then adds the game config id and
 * the open count/day pair, writes a debug line and sends the event through AnalyticsApi. The
 * currency helpers also send the same change to FacebookEvents.
 */
using System.Collections.Generic;
using System.Linq;
using AppsFlyerSDK;
using DataSystem.Constants;
using DataSystem.OpenGame;
using FacebookAppEvent;
using FirebaseCustom.Analytics;
using FirebaseCustom.Analytics.AnalyticsParameterNames;
using MiniGameRunner;
using SuperUnityBuild.BuildTool;
using UnityEngine;
using VelvaLin.AdsSystem;
using VelvaLin.AnalyticsSystem;
using VelvaLin.TabSystem;

public static class AnalyticsLogEventLibrary
{
	public static void Firebase_Ads_Inter_Click()
	{
	}

	public static void Firebase_Ads_Inter_Load()
	{
	}

	public static void Firebase_Ads_Inter_Show()
	{
	}

	public static void Firebase_Ads_Inter_Fail(string errorMessage)
	{
	}

	public static void Firebase_Ads_Rewarded_Offer(string @where)
	{
	}

	public static void Firebase_Ads_Rewarded_Click(string @where)
	{
	}

	public static void Firebase_Ads_Rewarded_Show(string @where)
	{
	}

	public static void Firebase_Ads_Rewarded_Fail(string @where, string errorMessage)
	{
	}

	public static void Firebase_Ads_Rewarded_Complete(string @where)
	{
	}

	public static void Firebase_AdImpression(OnAdsPaidData data)
	{
	}

	public static void AppsFlyer_Ads_Inter_Click()
	{
	}

	public static void AppsFlyer_Ads_Inter_Loaded()
	{
	}

	public static void AppsFlyer_Ads_Inter_Show()
	{
	}

	public static void AppsFlyer_Ads_Rewarded_Click()
	{
	}

	public static void AppsFlyer_Ads_Rewarded_Loaded()
	{
	}

	public static void AppsFlyer_Ads_Rewarded_Show()
	{
	}

	public static void AppsFlyer_AdImpression(OnAdsPaidData data)
	{
	}

	/// <summary>
	/// Picks an AppsFlyer mediation type with ordered checks. An exact "Unity" gives the IronSource
	/// value. Otherwise the id is tested as a substring of "AdMob", then of "MAX". So "M" maps to
	/// AdMob, not MAX, because AdMob is tested first, and "AX" maps to AppLovin MAX. Anything else,
	/// including lower-case "admob", falls to custom mediation. A null id passes the first test and
	/// then makes string.Contains throw ArgumentNullException.
	/// </summary>
	private static AppsFlyerAdRevenueMediationNetworkType ConvertAdsServiceIdToEnum(string adsServiceId)
	{
		if (adsServiceId == "Unity")
		{
			return AppsFlyerAdRevenueMediationNetworkType.AppsFlyerAdRevenueMediationNetworkTypeIronSource;
		}
		if ("AdMob".Contains(adsServiceId))
		{
			return AppsFlyerAdRevenueMediationNetworkType.AppsFlyerAdRevenueMediationNetworkTypeGoogleAdMob;
		}
		if ("MAX".Contains(adsServiceId))
		{
			return AppsFlyerAdRevenueMediationNetworkType.AppsFlyerAdRevenueMediationNetworkTypeApplovinMax;
		}
		return AppsFlyerAdRevenueMediationNetworkType.AppsFlyerAdRevenueMediationNetworkTypeCustomMediation;
	}

	/// <summary>
	/// The Tomato helpers send level 3 as the string "Level_3", not as a number.
	/// </summary>
	private static string GetLevelString(int level)
	{
		return "Level_" + level;
	}

	public static void PlayTomato_Feeding(int level)
	{
		LogEvent("PlayTomato_Feeding", "Level", GetLevelString(level));
	}

	public static void WinTomato_Feeding(int level)
	{
		LogEvent("WinTomato_Feeding", "Level", GetLevelString(level));
	}

	public static void LoseTomato_Feeding(int level)
	{
		LogEvent("LoseTomato_Feeding", "Level", GetLevelString(level));
	}

	public static void PlayTomato_Crazy(int level)
	{
		LogEvent("PlayTomato_Crazy", "Level", GetLevelString(level));
	}

	public static void WinTomato_Crazy(int level)
	{
		LogEvent("WinTomato_Crazy", "Level", GetLevelString(level));
	}

	public static void LoseTomato_Crazy(int level)
	{
		LogEvent("LoseTomato_Crazy", "Level", GetLevelString(level));
	}

	public static void PlayTomato_Jigsaw(int level)
	{
		LogEvent("PlayTomato_Jigsaw", "Level", GetLevelString(level));
	}

	public static void WinTomato_Jigsaw(int level)
	{
		LogEvent("WinTomato_Jigsaw", "Level", GetLevelString(level));
	}

	public static void LoseTomato_Jigsaw(int level)
	{
		LogEvent("LoseTomato_Jigsaw", "Level", GetLevelString(level));
	}

	/// <summary>
	/// The Lemon helpers pass the int itself, boxed as object, so these values stay numeric in the
	/// parameter dictionary, unlike the Tomato level strings.
	/// </summary>
	public static void PlayLemon_IqTest(int maxPoint)
	{
		LogEvent("PlayLemon_IqTest", "MaxPoint", maxPoint);
	}

	public static void WinLemon_IqTest(int maxPoint)
	{
		LogEvent("WinLemon_IqTest", "MaxPoint", maxPoint);
	}

	public static void LoseLemon_IqTest(int maxPoint)
	{
		LogEvent("LoseLemon_IqTest", "MaxPoint", maxPoint);
	}

	public static void PlayLemon_Invader(int maxWave)
	{
		LogEvent("PlayLemon_Invader", "MaxWave", maxWave);
	}

	public static void WinLemon_Invader(int maxWave)
	{
		LogEvent("WinLemon_Invader", "MaxWave", maxWave);
	}

	public static void LoseLemon_Invader(int maxWave)
	{
		LogEvent("LoseLemon_Invader", "MaxWave", maxWave);
	}

	public static void PlayLemon_Trap(int maxTime)
	{
		LogEvent("PlayLemon_Trap", "MaxTime", maxTime);
	}

	public static void WinLemon_Trap(int maxTime)
	{
		LogEvent("WinLemon_Trap", "MaxTime", maxTime);
	}

	public static void LoseLemon_Trap(int maxTime)
	{
		LogEvent("LoseLemon_Trap", "MaxTime", maxTime);
	}

	public static void ModePlay_OnCLick(string content)
	{
		LogEvent("ModePlay_OnCLick", "content", content);
	}

	/// <summary>
	/// Sends no caller parameters, so only the game config id and the open count/day pair added by
	/// the list overload go out.
	/// </summary>
	private static void LogEvent(string eventName, bool setAllUserProperty = true)
	{
		LogEvent(eventName, new List<ParameterObject>(), setAllUserProperty);
	}

	private static void LogEvent(string eventName, ParameterObject parameter, bool setAllUserProperty = true)
	{
		List<ParameterObject> listParameter = new List<ParameterObject>();
		listParameter.Add(parameter);
		LogEvent(eventName, listParameter, setAllUserProperty);
	}

	/// <summary>
	/// Wraps a single name/value pair; the per-game helpers above use this overload.
	/// </summary>
	private static void LogEvent(string eventName, string parameterName, object parameterValue, bool setAllUserProperty = true)
	{
		List<ParameterObject> listParameter = new List<ParameterObject>();
		listParameter.Add(new ParameterObject(parameterName, parameterValue));
		LogEvent(eventName, listParameter, setAllUserProperty);
	}

	/// <summary>
	/// Every other overload ends here. With setAllUserProperty left at true, all user properties
	/// are refreshed before the event parameters are built and sent.
	/// </summary>
	private static void LogEvent(string eventName, List<ParameterObject> listParameter, bool setAllUserProperty = true)
	{
		if (setAllUserProperty)
		{
			AnalyticsSetUserProperty.SetAll();
		}
		SuperUnityBuildSettings instance = BuildTools.GetInstance<SuperUnityBuildSettings>();
		// Falls back to the package name when the config key is null or empty. Unlike
		// AnalyticsSetUserProperty.SetGameConfigId, it appends no ad placement names here.
		string gameConfigId = (string.IsNullOrEmpty(instance.gameConfig.key) ? instance.gameConfig.packageName : instance.gameConfig.key);
		string content = eventName + ": ";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// Dictionary.Add throws ArgumentException on a repeated key. A caller parameter named like
		// one of these two fixed keys, or two caller parameters with the same name, stops the
		// event before it is logged or sent.
		parameters.Add(ParameterName.game_config_id, gameConfigId);
		// Joined as count_day, e.g. 12 opens over 4 days gives "12_4".
		parameters.Add(ParameterName.so_lan_va_so_ngay_mo_game, OpenGameDI.NumberOfTimeOpenGame + "_" + OpenGameDI.NumberOfDayOpenGame);
		foreach (ParameterObject item in listParameter)
		{
			parameters.Add(item.name, item.value);
			// Builds only the debug text; each parameter adds "    - name: value" after the
			// "EventName: " prefix.
			content = content + "    - " + item.name + ": " + item.value;
		}
		Debug.Log("Analytics: " + content);
		AnalyticsApi.instance.logEvent(eventName, parameters);
	}

	/// <summary>
	/// Copies the dictionary into a list in enumeration order so the list overload can be reused.
	/// </summary>
	private static void LogEvent(string eventName, Dictionary<string, object> dictParameter, bool setAllUserProperty = true)
	{
		List<ParameterObject> listParameter = new List<ParameterObject>();
		foreach (KeyValuePair<string, object> item in dictParameter)
		{
			listParameter.Add(new ParameterObject(item.Key, item.Value));
		}
		LogEvent(eventName, listParameter, setAllUserProperty);
	}

	public static void PlusCoin(decimal amount, string where, string reason)
	{
		// The amount is part of the event name, so each distinct amount makes its own event: 50
		// gives "VS_To_amount_50", and 2.5 gives "VS_To_amount_2.5" under a culture that uses a
		// dot. PlusGem uses the same prefix, so coin and gem gains differ only by the amount key
		// in the parameters.
		LogEvent("VS_To_amount_" + amount, new Dictionary<string, object>
		{
			{
				ParameterName.to_gold_amount,
				amount
			},
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
		// Sends the same gain to FacebookEvents, with the amount converted to a string.
		FacebookEvents.LogWaterLevelPlayEvent_To_Coin(amount.ToString(), where, reason);
	}

	public static void MinusCoin(decimal amount, string where, string reason)
	{
		// Mirrors PlusCoin: spending 20 gives "VS_Spend_amount_20", the same name MinusGem
		// produces for a 20 gem spend.
		LogEvent("VS_Spend_amount_" + amount, new Dictionary<string, object>
		{
			{
				ParameterName.spend_gold_amount,
				amount
			},
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
		FacebookEvents.LogWaterLevelPlayEvent_Spend_Coin(amount.ToString(), where, reason);
	}

	public static void PlusGem(decimal amount, string where, string reason)
	{
		LogEvent("VS_To_amount_" + amount, new Dictionary<string, object>
		{
			{
				ParameterName.to_gem_amount,
				amount
			},
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
		FacebookEvents.LogWaterLevelPlayEvent_To_Gem(amount.ToString(), where, reason);
	}

	public static void MinusGem(decimal amount, string where, string reason)
	{
		LogEvent("VS_Spend_amount_" + amount, new Dictionary<string, object>
		{
			{
				ParameterName.spend_gem_amount,
				amount
			},
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
		FacebookEvents.LogWaterLevelPlayEvent_Spend_Gem(amount.ToString(), where, reason);
	}

	public static void RewardAdsCallShow(string where, string reason)
	{
		// The placement is appended to the event name and also sent as a parameter, e.g. where
		// "Shop" gives "RewardAds_CallShow_Shop". The other reward and interstitial helpers below
		// follow this pattern with their own prefix.
		LogEvent("RewardAds_CallShow_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void RewardAdsFinished(string where, string reason)
	{
		LogEvent("RewardAds_Finished_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void RewardAdsSkipped(string where, string reason)
	{
		LogEvent("RewardAds_Skipped_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void RewardAdsFailed(string where, string reason)
	{
		LogEvent("RewardAds_Failed_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void InterAdsCallShow(string where, string reason)
	{
		LogEvent("InterAds_CallShow_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void InterAdsFinished(string where, string reason)
	{
		LogEvent("InterAds_Finished_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void InterAdsSkipped(string where, string reason)
	{
		LogEvent("InterAds_Skipped_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void InterAdsFailed(string where, string reason)
	{
		LogEvent("InterAds_Failed_" + where, new Dictionary<string, object>
		{
			{
				ParameterName.where,
				where
			},
			{
				ParameterName.reason,
				reason
			}
		});
	}

	public static void BannerAdsImpression()
	{
		// Sent with only the fixed game config and open count/day parameters.
		LogEvent("BannerAds_Impression");
	}

	public static void OpenApp()
	{
		LogEvent("OpenApp");
	}
}
