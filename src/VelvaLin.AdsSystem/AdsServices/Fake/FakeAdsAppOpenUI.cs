/*
 * Fake app-open ad screen that shows the product name, with two buttons that invoke whatever
 * success or failed action the owner assigned. Open and Close only toggle the GameObject. Unlike
 * the full-screen fake, a click does not close the screen itself.
 */
namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    using System;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The component about <see cref="FakeAdsAppOpenUI"/>
    /// </summary>
    public class FakeAdsAppOpenUI : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textAppName;
        [SerializeField] private Button buttonSuccess;
        [SerializeField] private Button buttonFailed;

        /// <summary>
        /// Public fields assigned by the owner; a click with nothing assigned does nothing because
        /// of the null-conditional invoke.
        /// </summary>
        public Action success;
        public Action failed;

        private void Awake()
        {
            // Listeners are added in Awake, so they exist before the buttons can first be clicked.
            this.buttonSuccess.onClick.AddListener(this.ButtonSuccess_OnClick);
            this.buttonFailed.onClick.AddListener(this.ButtonFailed_OnClick);
        }

        private void Start()
        {
            this.textAppName.text = Application.productName;
        }

        private void ButtonSuccess_OnClick()
        {
            this.success?.Invoke();
        }

        private void ButtonFailed_OnClick()
        {
            this.failed?.Invoke();
        }

        public void Open()
        {
            this.gameObject.SetActive(true);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);
        }
    }
}
