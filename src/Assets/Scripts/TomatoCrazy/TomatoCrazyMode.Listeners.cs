using UnityEngine;
using UnityEngine.UI;

namespace TomatoCrazy
{
    /// <summary>The part of the mode that wires its buttons and popups and ends the round when the time is out.</summary>
    public partial class TomatoCrazyMode
    {
        [SerializeField] private Button buttonPlay;

        /// <summary>
        /// Call this once. Every AddListener call adds again, so a second call makes each button
        /// fire twice, while the popup actions are only replaced.
        /// </summary>
        private void AddListeners()
        {
            // State names are matched as strings and must equal the names in mainGraph.
            buttonPlay.onClick.AddListener(() => mainGraph.ChangeState("Play In Lobby"));
            buttonBack.onClick.AddListener(ButtonBack_OnClick);
            buttonAddPlayingTimeByAds.onClick.AddListener(ButtonAddPlayingTimeByAds_OnClick);
            buttonAddBulletByAds.onClick.AddListener(ButtonAddBulletByAds_OnClick);
            popupWin.next = PopupWin_ClickNext;
            popupWin.home = PopupWin_ClickHome;
            popupLose.replay = PopupLose_ClickReplay;
            popupLose.home = PopupLose_ClickHome;
        }

        private void OnTimeOut()
        {
            mainGraph.ChangeState("Pause In Lobby");
        }
    }
}
