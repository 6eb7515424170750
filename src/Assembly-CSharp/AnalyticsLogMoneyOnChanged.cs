/*
 * Turns money transactions into coin and gem analytics events. Start subscribes OnMoneyTransaction
 * to MoneyDI.onTransaction and OnDestroy disposes that subscription. Each event is filtered, then
 * sent by currency to LogCoin or LogGem. Those methods decide whether the transaction was a gain,
 * a shop purchase or another spend, and pick two labels for it. Known objectGo values get fixed
 * labels. Other values get labels built from the enum name and, for most branches, the tag.
 */
using DataSystem.Constants;
using DataSystem.Money;
using MiniGameRunner;
using UnityEngine;
using VelvaLin.FsmSystem;
using VelvaLin.RxSystem;

public class AnalyticsLogMoneyOnChanged : MonoBehaviour
{
	/// <summary>
	/// Handle returned by Subscribe. OnDestroy disposes it so the handler is not called for a
	/// destroyed component.
	/// </summary>
	private Disposable onMoneyTransactionDisposable;

	private void Start()
	{
		// The subscription starts in Start, not Awake, so transactions raised before this
		// component's first frame are not logged.
		onMoneyTransactionDisposable = MoneyDI.onTransaction.Subscribe(OnMoneyTransaction);
	}

	private void OnDestroy()
	{
		onMoneyTransactionDisposable.Dispose();
	}

	private void OnMoneyTransaction(MoneyTransactionData data)
	{
		// Failed transactions and those whose destination is OUTSIDE produce no analytics event,
		// and they also skip the SetAll refresh below.
		if (data.result != MoneyTransactionResult.Success || data.to == MoneyTransactionData.Destination.OUTSIDE)
		{
			return;
		}
		// Only Coin and Gem are logged. Any other money type still reaches SetAll.
		switch (data.type)
		{
		case MoneyType.Coin:
			LogCoin(data);
			break;
		case MoneyType.Gem:
			LogGem(data);
			break;
		}
		// User properties are refreshed after every successful transaction that passed the filter,
		// whether or not an event was logged for it.
		AnalyticsSetUserProperty.SetAll();
	}

	private void LogCoin(MoneyTransactionData data)
	{
		// Coin gains are recognised by the PLAYER flag together with the absence of the OUTSIDE
		// flag. The gain cases call PlusCoin, and the two other branches call MinusCoin.
		if (data.HasFlag(MoneyTransactionData.Destination.PLAYER) && !data.HasFlag(MoneyTransactionData.Destination.OUTSIDE))
		{
			switch (data.objectGo)
			{
			case ObjectGo.WIN_GAME:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "FromWinGame", "MoneyBoard");
				break;
			case ObjectGo.CHEST:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "FromBox", "AfterClose");
				break;
			case ObjectGo.AFTER_BUY_PACKAGE:
				// The tag is passed straight through as the second label, so an empty or null tag
				// goes out unchanged.
				AnalyticsLogEventLibrary.PlusCoin(data.count, "BuyPackageCoin", data.tag);
				break;
			case ObjectGo.TAP_PAY_BONUS:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "BonusCoin", data.tag);
				break;
			case ObjectGo.SHOP_REWARD_GALLERY:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "Gallery");
				break;
			case ObjectGo.SHOP_REWARD_TRAP:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "Trap");
				break;
			case ObjectGo.SHOP_REWARD_PUZZLE_SWITCH:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "Switch");
				break;
			case ObjectGo.SHOP_REWARD_INVADER:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "Invader");
				break;
			case ObjectGo.SHOP_REWARD_IQ_TEST:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "IqTest");
				break;
			case ObjectGo.SHOP_REWARD_RUZZLE_JIGSAW:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "Jigsaw");
				break;
			case ObjectGo.SHOP_REWARD_CRAZY:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "Crazy");
				break;
			case ObjectGo.SHOP_REWARD_FEEDING:
				AnalyticsLogEventLibrary.PlusCoin(data.count, "RewardScene", "Feeding");
				break;
			default:
				// Unlisted sources build the first label from the enum name. For example, HINT
				// with tag "abc" gives ("To_HINT_abc", "HaveTag"), while an empty tag gives
				// ("To_HINT", "NoTag").
				if (!string.IsNullOrEmpty(data.tag))
				{
					AnalyticsLogEventLibrary.PlusCoin(data.count, "To_" + data.objectGo.ToString() + "_" + data.tag, "HaveTag");
					break;
				}
				AnalyticsLogEventLibrary.PlusCoin(data.count, "To_" + data.objectGo.ToString(), "NoTag");
				break;
			}
		}
		else if (data.HasFlag(MoneyTransactionData.Destination.SHOP_ITEM))
		{
			// Shop purchases use the tag as the first label and "Purchase_" plus the enum name as
			// the second label, whatever the tag holds.
			AnalyticsLogEventLibrary.MinusCoin(data.count, data.tag, "Purchase_" + data.objectGo);
		}
		else
		{
			// Every remaining coin transaction is treated as a spend and is labelled by what the
			// coins were used for.
			switch (data.objectGo)
			{
			case ObjectGo.HINT:
				AnalyticsLogEventLibrary.MinusCoin(data.count, "MapLevel", "Hint");
				break;
			case ObjectGo.CHANGE_UI_PUZZLE_SWITCH:
				AnalyticsLogEventLibrary.MinusCoin(data.count, "PuzzleSwitchPlayLayer", "ChangeUi");
				break;
			case ObjectGo.CHANGE_UI_RUZZLE_JIGSAW:
				AnalyticsLogEventLibrary.MinusCoin(data.count, "FixImageScene", "ChangeUi");
				break;
			case ObjectGo.RE_SHOOT_INVADER:
				AnalyticsLogEventLibrary.MinusCoin(data.count, "InvaderPlayLayer", "ReShoot");
				break;
			case ObjectGo.EAT_STRAWBERRY_FEEDING:
				AnalyticsLogEventLibrary.MinusCoin(data.count, "FeedingLevelScenePlay", "StrawBerry");
				break;
			case ObjectGo.RESURRECT:
				// For resurrect, the tag goes into the second label as "HaveTag_" plus the tag,
				// and the first label stays "Resurrect".
				if (!string.IsNullOrEmpty(data.tag))
				{
					AnalyticsLogEventLibrary.MinusCoin(data.count, "Resurrect", "HaveTag_" + data.tag);
					break;
				}
				AnalyticsLogEventLibrary.MinusCoin(data.count, "Resurrect", "NoTag");
				break;
			default:
				if (!string.IsNullOrEmpty(data.tag))
				{
					AnalyticsLogEventLibrary.MinusCoin(data.count, "From_" + data.objectGo.ToString() + "_" + data.tag, "HaveTag");
					break;
				}
				AnalyticsLogEventLibrary.MinusCoin(data.count, "From_" + data.objectGo.ToString(), "NoTag");
				break;
			}
		}
	}

	/// <summary>
	/// Gem gains are decided by the source being OUTSIDE, not by the flag test that LogCoin uses.
	/// The known cases return, so only unmatched values reach the tag-based labels after the
	/// switch.
	/// </summary>
	private void LogGem(MoneyTransactionData transactionInfo)
	{
		if (transactionInfo.from == MoneyTransactionData.Destination.OUTSIDE)
		{
			switch (transactionInfo.objectGo)
			{
			case ObjectGo.WIN_GAME:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "FromWinGame", "MoneyBoard");
				return;
			case ObjectGo.CHEST:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "FromBox", "AfterClose");
				return;
			case ObjectGo.DAILY_QUEST:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "DailyQuest", "ClaimAchievement");
				return;
			case ObjectGo.TAP_PAY_BONUS:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "BonusGem", transactionInfo.tag);
				return;
			case ObjectGo.SHOP_REWARD_GALLERY:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "Gallery");
				return;
			case ObjectGo.SHOP_REWARD_TRAP:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "Trap");
				return;
			case ObjectGo.SHOP_REWARD_PUZZLE_SWITCH:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "Switch");
				return;
			case ObjectGo.SHOP_REWARD_INVADER:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "Invader");
				return;
			case ObjectGo.SHOP_REWARD_IQ_TEST:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "IqTest");
				return;
			case ObjectGo.SHOP_REWARD_RUZZLE_JIGSAW:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "Jigsaw");
				return;
			case ObjectGo.SHOP_REWARD_CRAZY:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "Crazy");
				return;
			case ObjectGo.SHOP_REWARD_FEEDING:
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "RewardScene", "Feeding");
				return;
			}
			// This mirrors the coin default. For example, objectGo X with tag "t" gives ("To_X_t",
			// "HaveTag").
			if (!string.IsNullOrEmpty(transactionInfo.tag))
			{
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "To_" + transactionInfo.objectGo.ToString() + "_" + transactionInfo.tag, "HaveTag");
			}
			else
			{
				AnalyticsLogEventLibrary.PlusGem(transactionInfo.count, "To_" + transactionInfo.objectGo.ToString(), "NoTag");
			}
		}
		else if (transactionInfo.HasFlag(MoneyTransactionData.Destination.SHOP_ITEM))
		{
			// A gem shop purchase uses the same label layout as a coin purchase.
			AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, transactionInfo.tag, "Purchase_" + transactionInfo.objectGo);
		}
		else
		{
			switch (transactionInfo.objectGo)
			{
			case ObjectGo.HINT:
				AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "MapLevel", "Hint");
				break;
			case ObjectGo.CHANGE_UI_PUZZLE_SWITCH:
				AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "PuzzleSwitchPlayLayer", "ChangeUi");
				break;
			case ObjectGo.CHANGE_UI_RUZZLE_JIGSAW:
				AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "FixImageScene", "ChangeUi");
				break;
			case ObjectGo.RE_SHOOT_INVADER:
				AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "InvaderPlayLayer", "ReShoot");
				break;
			case ObjectGo.RESURRECT:
				if (!string.IsNullOrEmpty(transactionInfo.tag))
				{
					AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "Resurrect", "HaveTag_" + transactionInfo.tag);
				}
				else
				{
					AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "Resurrect", "NoTag");
				}
				break;
			case ObjectGo.INFINITY_WATERFALL:
				// The tag is appended without an empty check. An empty tag gives
				// "From_INFINITY_WATERFALL_", ending in the underscore.
				AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "From_" + transactionInfo.objectGo.ToString() + "_" + transactionInfo.tag, "InfinityWaterFall");
				break;
			// Unlike the coin spend default, this ignores the tag and always logs "From_" plus the
			// enum name with "NoTag".
			default:
				AnalyticsLogEventLibrary.MinusGem(transactionInfo.count, "From_" + transactionInfo.objectGo.ToString(), "NoTag");
				break;
			}
		}
	}
}
