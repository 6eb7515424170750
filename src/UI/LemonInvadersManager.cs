/*
 * Runs a wave of the invaders mode on top of LemonManager. StartGame sets up the player, picks the
 * wave row from the saved highest wave, and starts a coroutine that spawns enemies one at a time
 * with random delays. Each enemy is tracked in allEnemyLive and gets a death action that removes
 * it and calls OnEnemyDeath. That method counts deaths and, once every planned enemy has died,
 * checks for a win. Winning advances the saved wave, while losing, continuing or going home tears
 * down enemies, the player and the flashing stones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lemon;
using Spine.Unity;
using TMPro;
using UnityEngine;
using VelvaLin.AdsSystem;

namespace LemonInvaders.UI
{
    public partial class LemonInvadersManager : LemonManager
    {
        [SerializeField] private GameObject lemonEnemyPrefab;
        [SerializeField] private GameObject lemonBossPrefab;
        [SerializeField] private GameObject yourBrain;
        [SerializeField] private TextMeshProUGUI waveText;
        [SerializeField] private TextMeshProUGUI enemyText;
        [SerializeField] private SpriteRenderer bg;
        [SerializeField] private KnifePick knifePick;

        /// <summary>
        /// Enemies spawned this wave; each removes itself through its death action.
        /// </summary>
        private List<GameObject> allEnemyLive = new List<GameObject>();
        /// <summary>
        /// Guards BackToHome so the player is despawned through the pool at most once;
        /// OnContinuePlayGame resets it.
        /// </summary>
        private bool introduceCheck;

        private GameDataTable.LemonInvaderWaveRow currentRowData;

        private bool textedWave;
        /// <summary>
        /// Deaths counted against enemyLevels.Count to detect the end of the wave.
        /// </summary>
        private int enemyDieCount;
        /// <summary>
        /// One level per enemy to spawn; its length sets the wave's enemy count.
        /// </summary>
        private List<int> enemyLevels = new List<int>();

        /// <summary>
        /// Cached highest wave id, used both to clamp the starting wave and to cap the saved
        /// progress.
        /// </summary>
        private int maxWaveNow;

        public override void Start()
        {
            base.Start();

        }


        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }


        public override void StartGame()
        {
            PlayerInvadersPickUpgrade playerInvadersPickUpgrade = GameObject.FindObjectOfType<PlayerInvadersPickUpgrade>();

            player.GetComponent<CommonController>().Init(playerInvadersPickUpgrade.CurrentHPPlayer, playerInvadersPickUpgrade.CurrentSpeedPlayer);
            player.gameObject.SetActive(true);
            flashingStonesSpawner.StartSpawner();

            maxWaveNow = GameDataTable.LemonInvaderWaveTable.Ins.MaxWaveId;
            // Plays the wave after the best one reached, clamped to the last wave. For example, a
            // saved highest of 3 with a max of 20 loads wave 4, and a saved highest of 20 replays
            // wave 20.
            currentRowData = GameDataTable.LemonInvaderWaveTable.GetById(Mathf.Min(PlayerPrefsData.invaderHighestWave + 1, maxWaveNow));
            StartWave();
            StartCoroutine(SpawnEnemy());
        }
        IEnumerator SpawnEnemy()
        {
            // The count is read once when the coroutine begins, so the level list must be filled
            // before it starts; StartGame calls StartWave first.
            int enemySpawnCount = enemyLevels.Count;
            for (int i = 0; i < enemySpawnCount; i++)
            {
                GameObject enemy;
                // The boss replaces the enemy at the middle index, e.g. index 5 of 10 or index 0
                // of 1, and only when the row's Boss field is non-zero.
                if (i == (int)(enemySpawnCount * 0.5f) && currentRowData.Boss != 0)
                {
                    enemy = lemonBossPrefab.Spawn();
                    enemyText.gameObject.SetActive(true);
                    enemyText.text = "<sprite index= 0> + Bang";
                }
                else
                {
                    enemy = lemonEnemyPrefab.Spawn();
                }
                // Removing from the list before OnEnemyDeath means EnemyLiveCount sees the dead
                // enemy already gone.
                enemy.GetComponent<CommonController>().deathAcion = () => { allEnemyLive.Remove(enemy); OnEnemyDeath(); };
                allEnemyLive.Add(enemy);
                StartEnemy(enemy, enemyLevels[i]);
                yield return new WaitForSeconds(UnityEngine.Random.Range(currentRowData.TimeMin, currentRowData.TimeMax));
            }
        }
        public void SetColorBg()
        {
            Color bgColor = new Color(0, 0, 0, 0);
            // Advances the time of day first, then picks the overlay alpha for the new state:
            // Night 0, Rain 0.5, Sun 0.7. Any other state keeps alpha 0. The colour is then
            // tweened over one second.
            LemonManager.instance.NextTimePartOfDay();
            if (LemonManager.instance.TimePartOfDay == TimePartOfDay.Night)
            {
                bgColor = new Color(0, 0, 0, 0);
            }
            else if (LemonManager.instance.TimePartOfDay == TimePartOfDay.Rain)
            {
                bgColor = new Color(0, 0, 0, 0.5f);
            }
            else if (LemonManager.instance.TimePartOfDay == TimePartOfDay.Sun)
            {
                bgColor = new Color(0, 0, 0, 0.7f);
            }
            bg.DOColor(bgColor, 1f);

        }




        public void OnEnemyDeath()
        {
            enemyDieCount += 1;
            if (LemonManager.instance.TimePartOfDay == TimePartOfDay.Night)
            {
                // At night each death has a 4% chance to advance the time of day and drop a
                // spinning knife from height 6 at a random horizontal position.
                float randomSpawnKnife = UnityEngine.Random.Range(0f, 1f);
                if (randomSpawnKnife <= 0.04f)
                {
                    SetColorBg();
                    GameObject knifeInvasion = knifePick.Prefab.Spawn(null, true);
                    knifeInvasion.transform.position = new Vector2(UnityEngine.Random.Range(12, -12), 6);
                    knifeInvasion.GetComponent<KnifeController>().spinKnife = true;
                }

            }
            // The win check runs only once deaths equal the planned count, not on every death.
            if (enemyDieCount == enemyLevels.Count)
                EnemyLiveCount();

        }

        protected override void OnContinuePlayGame()
        {
            ClearEnemy();
            introduceCheck = false;
            PoolExtensions.FindPool("Player").Despawn(player.gameObject);

            // The game restarts only inside the interstitial callback, which also resets the ad
            // counter. The player has already been returned to the "Player" pool before the ad.
            AdsManager.instance.ShowInterstitial(new InterstitialCallback(_ =>
            {
                AdsManager.instance.CountToShowInterstitial = 0;
                StartGame();
            }), precheck: true);
        }
        public int EnemyLiveCount()
        {
            int enemyCount = 0;
            for (int i = 0; i < allEnemyLive.Count; i++)
            {
                if (allEnemyLive[i] != null)
                {
                    enemyCount += 1;
                }
            }

            // A count of zero triggers the win, stops the stone spawner and advances the
            // background.
            if (enemyCount == 0)
            {
                flashingStonesSpawner.StopSpawner();
                OnWin();

                SetColorBg();
            }
            return enemyCount;
        }

        public override void OnWin()
        {
            for (int i = 0; i < allEnemyLive.Count; i++)
            {
                allEnemyLive[i].Despawn();
            }
            flashingStonesSpawner.StopSpawner();
            flashingStonesSpawner.ForceDespawnStones();

            // Saved progress grows by one per win but never past the last wave.
            if (PlayerPrefsData.invaderHighestWave < maxWaveNow)
                PlayerPrefsData.invaderHighestWave += 1;

            base.OnWin();
        }

        public override void OnLose()
        {
            flashingStonesSpawner.ForceDespawnStones();
            // Stops the enemy spawning coroutine along with any other coroutine on this component.
            StopAllCoroutines();
            base.OnLose();
        }
        public void ClearEnemy()
        {
            for (int i = 0; i < allEnemyLive.Count; i++)
            {
                if (allEnemyLive[i] != null)
                    allEnemyLive[i].Despawn();
            }

            // Checks whether the player is active first, so a player already returned to the pool
            // is not despawned twice.
            if (player.gameObject.activeInHierarchy)
            {
                player.Despawn();
            }
            flashingStonesSpawner.ForceDespawnStones();
        }

        public override void BackToHome()
        {
            if (introduceCheck == false)
            {
                introduceCheck = true;
                PoolExtensions.FindPool("Player").Despawn(player.gameObject);
            }

            base.BackToHome();
        }
    }
}
