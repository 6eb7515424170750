using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace VelvaLin.AdsSystem
{
    public class NativePanel : MonoBehaviour
    {
        [SerializeField] private   bool           autoShowOnEnable;
        [SerializeField, Tooltip("Can do fade in/out animation if canvas group has been assigned")] 
        private CanvasGroup canvasGroup;
        [SerializeField, Header("Main Elements")] private RawImage         imageMainIcon;
        [SerializeField]                          private TextMeshProUGUI  textHeadline;
        [SerializeField]                          private TextMeshProUGUI  textBody;
        [SerializeField]                          private TextMeshProUGUI  textCallToAction;
        [SerializeField]                          private TextMeshProUGUI  textStarRating;
        [SerializeField]                          private RawImage         imageMainBg;
        [SerializeField, Header("Optional Element")] private RawImage         imageChoicesIcon; 
        [SerializeField]                             private TextMeshProUGUI textAdvertiser;
        [SerializeField]                             private TextMeshProUGUI textStore;
        [SerializeField]                             private TextMeshProUGUI textPrice;
        [SerializeField]                             private List<RawImage>  listImageOptional;

        private bool isShowing;
        private Coroutine crAutoShow;

        private void OnEnable()
        {
        }

        private void AutoShow()
        {
        }

        public void Show()
        {
        }
        
        private void setMainIconContent(Texture texture)
        {
        }

        private void setMainBgContent(Texture texture)
        {
        }

        private void setHeadlineContent(string text)
        {
        }

        private void setBodyContent(string text)
        {
        }

        private void setCallToActionContent(string text)
        {
        }

        private void setStarRatingContent(float value)
        {
        }

        private void setChoiceIconContent(Texture texture)
        {
        }

        private void setAdvertiserContent(string text)
        {
        }

        private void setStoreContent(string text)
        {
        }

        private void setPriceContent(string text)
        {
        }

        private void hideCallback(WaitToken<ShowNativeResult> wt)
        {
        }
    }
}
