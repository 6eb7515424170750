/*
 * Drives four in-game booster buttons for the invaders mode: slowing enemies, spawning extra
 * knives, a temporary knife upgrade, and revealing a path line. Slow and the two knife boosters
 * spend limited charges shown in text fields. When no charges are left, a rewarded ad is requested
 * and its callback tops the counter up by the value of an UpgradeTable row. The timed effects
 * (slow and upgrade) start a coroutine that restores the normal state after a quarter of
 * LemonManager's timePlay.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lemon;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VelvaLin.AdsSystem;
using VelvaLin.TabSystem;

namespace LemonInvaders
{
    public class LemonBooster : MonoBehaviour
    {
        [SerializeField] private Button buttonSnow;
        [SerializeField] private TextMeshProUGUI slowTimeCountText;
        [SerializeField] private Button buttonAddKnife;
        [SerializeField] private Button buttonUpgrade;
        [SerializeField] private TextMeshProUGUI upgradeTimeCountText;
        [SerializeField] private Button buttonFindWay;
        [SerializeField] private KnifePick knifePickControler;
        [SerializeField] private PlayerInvadersBase player;

        /// <summary>
        /// Starting slow charges. They are spent one per activation and refilled by UpgradeTable
        /// row 5 after a rewarded ad.
        /// </summary>
        private int slowTime = 2;
        /// <summary>
        /// One counter shared by both the add-knife and the upgrade buttons, so spending on either
        /// lowers the other's supply. Refills come from row 2 or row 6, depending on which button
        /// asked for the ad.
        /// </summary>
        private int upgradeTime = 6;

        /// <summary>
        /// True while a slow is running, so a second slow cannot stack or reset the timer early.
        /// </summary>
        private bool usedSlow = false;

        /// <summary>
        /// Wires the buttons and shows the starting counts; the text fields must be assigned or
        /// this throws.
        /// </summary>
        private void Start()
        {
            buttonSnow.onClick.AddListener(OnClick_btnSnow);
            buttonAddKnife.onClick.AddListener(OnClick_btnAddKnife);
            buttonUpgrade.onClick.AddListener(OnClick_btnUpgrade);
            buttonFindWay.onClick.AddListener(OnClick_btnFindWay);
            slowTimeCountText.text = slowTime.ToString();
            upgradeTimeCountText.text = upgradeTime.ToString();
        }
        private void OnClick_btnSnow()
        {
            // If a slow is already active but charges remain, neither branch runs and the click is
            // ignored. The ad is offered only at zero charges.
            if (usedSlow == false && slowTime > 0)
            {
                slowTime--;
                slowTimeCountText.text = slowTime.ToString();
                ApplySlow();
            }
            else if (slowTime <= 0)
            {
                // The callback grants the reward and adds the row's value to slowTime without
                // checking the error argument.
                AdsManager.instance.ShowRewarded(new RewardedCallback((error) =>
                {
                    AdsManager.instance.GiveRewardForRewardedVideo();
                    UpgradeRow upgradeRow = UpgradeTable.GetById(5);

                    slowTime += upgradeRow.value;
                    slowTimeCountText.text = slowTime.ToString();
                }));
            }
        }
        private void ApplySlow()
        {
            usedSlow = true;
            // Halves enemy speed through the manager singleton; SlowWaitTime sets it back to 1.
            UI.LemonInvadersManager.Instance.EnemySpeedScale = 0.5f;
            StartCoroutine(SlowWaitTime());
        }
        private IEnumerator SlowWaitTime()
        {
            // For example, a timePlay of 60 keeps the slow active for 15 seconds.
            yield return new WaitForSeconds(LemonManager.instance.timePlay * 0.25f);
            UI.LemonInvadersManager.Instance.EnemySpeedScale = 1f;
            usedSlow = false;
        }
        private void OnClick_btnAddKnife()
        {
            // Spends from the shared upgradeTime counter rather than a counter of its own.
            if (upgradeTime > 0)
            {
                upgradeTime--;
                upgradeTimeCountText.text = upgradeTime.ToString();
                ApplyAddKnife();
            }
            else
            {
                AdsManager.instance.ShowRewarded(new RewardedCallback((error) =>
                {
                    AdsManager.instance.GiveRewardForRewardedVideo();
                    UpgradeRow upgradeRow = UpgradeTable.GetById(2);

                    upgradeTime += upgradeRow.value;
                    upgradeTimeCountText.text = upgradeTime.ToString();
                }));
            }
        }
        private void ApplyAddKnife()
        {
            // Spawns two copies of the knife pick-up prefab, passing the player's knifeFire
            // transform to each spawn.
            PoolExtensions.Spawn(knifePickControler.Prefab, player.GetComponent<KnifeThrower>().knifeFire.transform);

            PoolExtensions.Spawn(knifePickControler.Prefab, player.GetComponent<KnifeThrower>().knifeFire.transform);
        }
        private void OnClick_btnUpgrade()
        {
            // While an upgrade is active the click does nothing, not even the ad offer.
            if (!player.GetComponent<KnifeThrower>().IsUpgrade)
            {
                if (upgradeTime > 0)
                {
                    upgradeTime--;
                    upgradeTimeCountText.text = upgradeTime.ToString();
                    ApplyUpgrade();
                }
                else
                {
                    AdsManager.instance.ShowRewarded(new RewardedCallback((error) =>
                    {
                        AdsManager.instance.GiveRewardForRewardedVideo();
                        UpgradeRow upgradeRow = UpgradeTable.GetById(6);

                        upgradeTime += upgradeRow.value;
                        upgradeTimeCountText.text = upgradeTime.ToString();
                    }));
                }
            }

        }
        private void ApplyUpgrade()
        {
            player.GetComponent<KnifeThrower>().IsUpgrade = true;
            StartCoroutine(UpgradeWaitTime());
        }
        private IEnumerator UpgradeWaitTime()
        {
            // Uses the same quarter-of-timePlay duration as the slow, then clears IsUpgrade on the
            // player's KnifeThrower.
            yield return new WaitForSeconds(LemonManager.instance.timePlay * 0.25f);
            player.GetComponent<KnifeThrower>().IsUpgrade = false;
        }
        private void OnClick_btnFindWay()
        {
            // At night the path is free; in any other time of day it costs a rewarded ad.
            if (LemonManager.instance.TimePartOfDay == TimePartOfDay.Night)
            {
                ApplyFindWay();
            }
            else
            {
                AdsManager.instance.ShowRewarded(new RewardedCallback((error) =>
                {
                    AdsManager.instance.GiveRewardForRewardedVideo();
                    ApplyFindWay();
                }));
            }
        }
        private void ApplyFindWay()
        {
            // Switches the line colour to the path colour and turns on line spawning. Nothing in
            // this class turns it off again.
            LemonManager.instance.lineColor = LemonManager.instance.pathLineColor;
            LemonManager.instance.IsSpawnLineCreator = true;
        }
    }
}
