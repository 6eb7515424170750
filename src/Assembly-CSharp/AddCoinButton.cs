/*
 * Shows a rewarded ad when the button is clicked and, only if the ad succeeds, adds a fixed coin
 * bonus and refreshes the coin display.
 */
using DataSystem.Money;
using DG.Tweening;
using MoneyDisplayerSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.RxSystem;

public class AddCoinButton : MonoBehaviour
{
	[SerializeField]
	private Button buttonAddCoint;

	[SerializeField]
	private TextMeshProUGUI coinText;

	[SerializeField]
	private int coinBonus;

	[SerializeField]
	private string whereCoin;

	[SerializeField]
	private MoneyDisplayer coinDisplayer;

	private void Start()
	{
		buttonAddCoint.onClick.AddListener(ButtonAddCoin_OnClick);
		// The label shows the reward before any click, e.g. "+" followed by the formatted bonus.
		coinText.text = "+" + MoneyFormat.Format(coinBonus);
	}

	public void ButtonAddCoin_OnClick()
	{
		AdsManager.Rewarded.Show(whereCoin, nameof(AddCoinButton)).Done(result =>
		{
			// A failed or skipped ad returns here, so no coins are added.
			if (!result.Success)
				return;
			MoneyDI.PlusMoney(MoneyType.Coin, coinBonus, whereCoin, nameof(AddCoinButton));
			coinDisplayer.DisplayFromCurrentValue();
		});
	}
}
