using System;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.DataTableSystem.TextSystem;

namespace TomatoFeeding
{
    /// <summary>The message after the last level: its title (a text key, shown as the text table's text), over a dim background or not; OK closes it and completes.</summary>
    public class MaydayPopup : PopupBase
    {
        [SerializeField] private TextMeshProUGUI textTitle;
        [SerializeField] private GameObject dim;
        [SerializeField] private Button buttonOk;

        private Action onCompleted;

        protected override void Awake()
        {
            base.Awake();
            buttonOk.onClick.AddListener(ButtonOk_OnClick);
        }

        public MaydayPopup SetTitle(string title)
        {
            textTitle.text = TextTable.instance[title];
            return this;
        }

        public MaydayPopup Dim(bool isDim)
        {
            dim.SetActive(isDim);
            return this;
        }

        public void OnCompleted(Action onCompleted)
        {
            this.onCompleted = onCompleted;
        }

        private void ButtonOk_OnClick()
        {
            window.CloseWindow();
            onCompleted?.Invoke();
        }
    }
}
