using DataSystem.Money;
using DG.Tweening;
using Il2CppDummyDll;
using MoneyDisplayerSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.RxSystem;

[Token(Token = "0x200001C")]
public class AddCoinButton : MonoBehaviour
{
	[Token(Token = "0x4000022")]
	[SerializeField]
	private Button buttonAddCoint;

	[Token(Token = "0x4000023")]
	[SerializeField]
	private TextMeshProUGUI coinText;

	[Token(Token = "0x4000024")]
	[SerializeField]
	private int coinBonus;

	[Token(Token = "0x4000025")]
	[SerializeField]
	private string whereCoin;

	[Token(Token = "0x4000026")]
	[SerializeField]
	private MoneyDisplayer coinDisplayer;

	[Token(Token = "0x6000076")]
	private void Start()
	{
		buttonAddCoint.onClick.AddListener(ButtonAddCoin_OnClick);
		coinText.text = "+" + MoneyFormat.Format(coinBonus);
	}

	[Token(Token = "0x6000077")]
	public void ButtonAddCoin_OnClick()
	{
		AdsManager.Rewarded.Show(whereCoin, nameof(AddCoinButton)).Done(result =>
		{
			if (!result.Success)
				return;
			MoneyDI.PlusMoney(MoneyType.Coin, coinBonus, whereCoin, nameof(AddCoinButton));
			coinDisplayer.DisplayFromCurrentValue();
		});
	}
}
