using DataSystem.Money;
using DG.Tweening;
using TMPro;
using UnityEngine;
using VelvaLin.RxSystem;
using VelvaLin.UI;

namespace MoneyDisplayerSystem
{
    /// <summary>Shows the amount of one money and counts to its new amount whenever it changes.</summary>
    public class MoneyDisplayer : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textAmount;
        [SerializeField] private MoneyType moneyType = MoneyType.Coin;
        [SerializeField] private float countDuration = 0.5f;
        [SerializeField] private EmissionAndFlyEffectUI emissionAndFlyEffect;

        private decimal shownValue;
        private Tween countTween;
        private Disposable transactionSubscription;

        private void OnEnable()
        {
            SetValue(MoneyDI.GetAmount(moneyType));
            transactionSubscription = MoneyDI.onTransaction.Subscribe(MoneyDI_OnTransaction);
        }

        private void OnDisable()
        {
            transactionSubscription?.Dispose();
            countTween?.Kill();
        }

        private void MoneyDI_OnTransaction(MoneyTransactionData transactionData)
        {
            if (transactionData.moneyType == moneyType && transactionData.result != MoneyTransactionResult.NotEnough)
                DisplayFromCurrentValue();
        }

        /// <summary>Adds the amount to the money; the shown amount counts up to the new one, or, with showEffect and an effect set,
        /// by each coin that flies to the text from the emission point (on the UI, in the world seen by the camera, else the effect's own place).</summary>
        public void Add(decimal amount, RectTransform emissionPointOnUI = null, Camera cameraOfEmissionPoint = null, Transform emissionPointOnWorld = null, bool showEffect = false)
        {
            decimal fromValue = shownValue;
            MoneyDI.PlusMoney(moneyType, amount, name, nameof(MoneyDisplayer));
            if (!showEffect || emissionAndFlyEffect == null)
                return;

            SetValue(fromValue);
            if (emissionPointOnWorld != null)
                emissionAndFlyEffect.Play(cameraOfEmissionPoint, emissionPointOnWorld.position, textAmount.transform, (long)amount, cellValue => Show(shownValue + cellValue));
            else
                emissionAndFlyEffect.Play(emissionPointOnUI != null ? emissionPointOnUI : emissionAndFlyEffect.transform, textAmount.transform, (long)amount, cellValue => Show(shownValue + cellValue));
        }

        /// <summary>Counts from the shown amount to the money's current amount.</summary>
        public void DisplayFromCurrentValue()
        {
            decimal target = MoneyDI.GetAmount(moneyType);
            countTween?.Kill();
            countTween = DOTween.To(() => (long)shownValue, value => Show(value), (long)target, countDuration)
                .OnComplete(() => Show(target));
        }

        /// <summary>Shows the value at once.</summary>
        public void SetValue(decimal value)
        {
            countTween?.Kill();
            Show(value);
        }

        public void SetMoneyValue(decimal value) => SetValue(value);

        private void Show(decimal value)
        {
            shownValue = value;
            textAmount.text = MoneyFormat.Format(value);
        }
    }
}
