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

        public Action success;
        public Action failed;

        private void Awake()
        {
            this.buttonSuccess.onClick.AddListener(this.ButtonSuccess_OnClick);
            this.buttonFailed.onClick.AddListener(this.ButtonFailed_OnClick);
        }

        private void Start()
        {
        }

        private void ButtonSuccess_OnClick()
        {
        }

        private void ButtonFailed_OnClick()
        {
        }

        public void Open()
        {

        }

        public void Close()
        {

        }
    }
}
