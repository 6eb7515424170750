/*
 * Persists the invaders mode's progress in one save-game node: a first-play flag, wave number,
 * difficulty index, continue flag and two accumulated speed bonuses, each read with a default when
 * absent. Wave and difficulty advance and reset together through UpwaveData, and CurrentRowData
 * uses the difficulty to pick a wave row from the game data table. BaseSpeedContinuGame combines
 * these saved values with table multipliers to restore the base movement speed when a game is
 * continued.
 */
using UnityEngine;
using VelvaLin.SaveGameSystem;

namespace LemonInvaders
{
    public static class LemonInvadersDI
    {
        const string lemonInvadersMode_key = "lemonInvadersMode";
        const string waveData_key = "waveData_key";
        const string speedUp_key = "speedUp";
        const string baseSpeedUp_key = "baseSpeedUp";
        const string continueGame_key = "continueGame";
        const string difficultData_key = "difficultData";
        const string checkFirstPlay_key = "CheckFirstPlay";
        private static SGNode lemonInvadersDataNode
        {
            get
            {
                // The node is fetched from SaveGame on every access, not cached.
                return SaveGame.GetNode(lemonInvadersMode_key);
            }
        }

        public static bool FirstPlay
        {
            get
            {
                // Defaults to true, so a fresh save counts as a first play until this is set to
                // false.
                return lemonInvadersDataNode.Get<bool>(checkFirstPlay_key, true);
            }
            set
            {
                lemonInvadersDataNode.Set(checkFirstPlay_key, value);
            }
        }

        public static int GetCurrentDifficult()
        {
            return lemonInvadersDataNode.Get<int>(difficultData_key, 0);
        }

        /// <summary>
        /// Difficulty is a zero-based index into the difficulty rows; reset returns it to 0,
        /// otherwise each call adds one.
        /// </summary>
        public static void UpDifficultData(bool reset = false)
        {
            if (reset)
            {
                lemonInvadersDataNode.Set(difficultData_key, 0);
                return;
            }
            var currentDifficult = GetCurrentDifficult();
            currentDifficult += 1;
            lemonInvadersDataNode.Set(difficultData_key, currentDifficult);
        }

        public static int GetCurrentwave()
        {
            // Waves count from 1, while difficulty starts at 0.
            return lemonInvadersDataNode.Get<int>(waveData_key, 1);
        }

        /// <summary>
        /// Starting from a reset, each advance keeps difficulty one below the wave, for example
        /// wave 4 with difficulty 3.
        /// </summary>
        public static void UpwaveData(bool reset = false)
        {
            if (reset)
            {
                lemonInvadersDataNode.Set(waveData_key, 1);
                UpDifficultData(true);
                return;
            }
            var currentWave = GetCurrentwave();
            currentWave += 1;
            lemonInvadersDataNode.Set(waveData_key, currentWave);
            UpDifficultData();
        }

        public static float CurrentSpeed()
        {
            return lemonInvadersDataNode.Get<float>(speedUp_key, 0);
        }
        /// <summary>
        /// Adds the table's speedDataNumerical to the saved bonus on each call; reset clears it to
        /// 0.
        /// </summary>
        public static void CurrentSpeedUp(bool reset = false)
        {
            if (reset)
            {
                lemonInvadersDataNode.Set(speedUp_key, 0);
                return;
            }
            var currentWaveSpeed = CurrentSpeed();
            currentWaveSpeed += GameDataTable.DataTable.Data.speedDataNumerical;
            lemonInvadersDataNode.Set(speedUp_key, currentWaveSpeed);
        }
        /// <summary>
        /// speed when continue game
        /// </summary>
        public static void BaseSpeedContinuGame(int currentWave)
        {
            // With no difficulty progress yet, the speed is the wave times the per-wave
            // multiplier, so wave 3 and a multiplier of 0.5 give 1.5, and the saved bonus is
            // cleared.
            if (currentWave > 0 && GetCurrentDifficult() <= 0)
            {
                float currentSpeedWave = currentWave * GameDataTable.DataTable.Data.baseSpeedDataNumerical;
                Lemon.LemonResource.Instance.LemonInvadersResource.MoveBaseSpeed = currentSpeedWave;
                LemonInvadersDI.CurrentSpeedUp(true);
                return;
            }

            if (currentWave > 0)
            {
                // Otherwise the wave id of the current difficulty row, not the saved wave, sets
                // the base, and the saved speed bonus is added on top; a wave of 0 or less leaves
                // the speed unchanged.
                GameDataTable.LemonInvaderWaveRow rowData = CurrentRowData();
                if (rowData != null)
                {
                    Lemon.LemonResource.Instance.LemonInvadersResource.MoveBaseSpeed = rowData.WaveId * GameDataTable.DataTable.Data.baseSpeedDataNumerical;
                    var backUpSpeed = CurrentSpeed();
                    Lemon.LemonResource.Instance.LemonInvadersResource.MoveBaseSpeed += backUpSpeed;
                }
            }
        }

        public static GameDataTable.LemonInvaderWaveRow CurrentRowData()
        {
            var currentDifficult = GetCurrentDifficult();
            // A difficulty past the last row is clamped to it, so with 4 rows a difficulty of 6
            // reads row 3.
            if (currentDifficult > (GameDataTable.DataTable.Data.difficultDatas.Count - 1))
            {
                currentDifficult = GameDataTable.DataTable.Data.difficultDatas.Count - 1;
            }

            return GameDataTable.DataTable.Data.difficultDatas[currentDifficult];
        }

        public static bool CheckContinueGame()
        {
            return lemonInvadersDataNode.Get<bool>(continueGame_key, false);
        }
        public static void SetContinueGame(bool value)
        {
            lemonInvadersDataNode.Set(continueGame_key, value);
        }


        public static float BaseSpeed()
        {
            return lemonInvadersDataNode.Get<float>(baseSpeedUp_key, 0);
        }
        /// <summary>
        /// Passing true clears this bonus to 0; otherwise each call adds the table's
        /// baseSpeedNumerical. It is kept under its own key, apart from the speedUp bonus.
        /// </summary>
        public static void BaseSpeedAfterUseItemSlow(bool used = false)
        {
            if (used)
            {
                lemonInvadersDataNode.Set(baseSpeedUp_key, 0);
                return;
            }
            float currentWaveSpeed = BaseSpeed();
            currentWaveSpeed += GameDataTable.DataTable.Data.baseSpeedNumerical;
            lemonInvadersDataNode.Set(baseSpeedUp_key, currentWaveSpeed);
        }
    }
}
