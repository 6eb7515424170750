/*
 * Fake full-screen ad with three buttons. Each button closes the screen first and then invokes the
 * matching skip, finish or fail action set by the owner. Open sets the title text and shows the
 * object.
 */
namespace VelvaLin.AdsSystem.AdsServices.Fake
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The component about <see cref="FakeAdsFullScreenUI"/>
    /// </summary>
    public class FakeAdsFullScreenUI : MonoBehaviour
    {
        #region Inspector

        [SerializeField] private Button buttonSkip;
        [SerializeField] private Button buttonFinish;
        [SerializeField] private Button buttonFail;
        [SerializeField] private Text  textTitleAds;

        #endregion

        /// <summary>
        /// Public fields that the owner assigns; unset ones are skipped by the null-conditional
        /// invoke.
        /// </summary>
        public Action skip;
        public Action finish;
        public Action fail;

        private void Awake()
        {
            this.buttonSkip.onClick.AddListener(this.ButtonSkip_OnClick);
            this.buttonFinish.onClick.AddListener(this.ButtonFinish_OnClick);
            this.buttonFail.onClick.AddListener(this.ButtonFail_OnClick);
        }

        #region Button_Method

        private void ButtonSkip_OnClick()
        {
            // The screen closes before the callback runs. The callback therefore sees it hidden
            // and can reopen it without this Close undoing that.
            this.Close();
            this.skip?.Invoke();
        }

        private void ButtonFinish_OnClick()
        {
            this.Close();
            this.finish?.Invoke();
        }

        private void ButtonFail_OnClick()
        {
            this.Close();
            this.fail?.Invoke();
        }
        #endregion

        public void Open(string title)
        {
            // The title is written before activation, so the screen never shows the previous
            // title.
            this.textTitleAds.text = title;
            this.gameObject.SetActive(true);
        }

        public void Close()
        {
            this.gameObject.SetActive(false);
        }
    }
}
