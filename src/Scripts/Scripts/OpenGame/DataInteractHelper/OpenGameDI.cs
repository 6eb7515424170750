/*
 * Keeps launch statistics under the save root's "openGame" node: how many times and on how many
 * distinct days the game was opened, plus the first and last launch times.
 * IncreaseNumberOfTimeOpenGame is meant to run once per launch and is the class's only writer. The
 * other members read these values for a first-24-hours check and a retention figure capped at
 * seven days.
 */
using UnityEngine;
using VelvaLin.SaveGameSystem;

namespace DataSystem.OpenGame
{
    public static class OpenGameDI
    {
        #region Save Data Keys

        private const string openGame_key = "openGame";

        private const string numberOfTimeOpenGame_key = "numberOfTimeOpenGame";

        private const string numberOfDayOpenGame_key = "numberOfDayOpenGame";

        private const string lastTimeOpenGame_key = "lastTimeOpenGame";

        private const string firstTimeOpenGame_key = "firstTimeOpenGame";

        #endregion // Save Data Keys

        #region Save Data Nodes getter

        private static SGNode OpenGameNode => SG.root[openGame_key];

        #endregion // Save Data Nodes getter

        #region Save Data Getter/Setter

        public static int NumberOfTimeOpenGame
        {
            get { return (int)OpenGameNode[numberOfTimeOpenGame_key]; }
            private set { OpenGameNode[numberOfTimeOpenGame_key] = value; }
        }

        public static int NumberOfDayOpenGame
        {
            get { return (int)OpenGameNode[numberOfDayOpenGame_key]; }
            private set { OpenGameNode[numberOfDayOpenGame_key] = value; }
        }

        public static System.DateTime LastTimeOpenGame
        {
            get { return OpenGameNode[lastTimeOpenGame_key]; }
            private set { OpenGameNode[lastTimeOpenGame_key] = value; }
        }

        public static System.DateTime FirstTimeOpenGame
        {
            get { return OpenGameNode[firstTimeOpenGame_key]; }
            private set { OpenGameNode[firstTimeOpenGame_key] = value; }
        }

        /// <summary>
        /// A first launch time equal to 1 January of year 1, the DateTime default, is treated as
        /// never set.
        /// </summary>
        private static bool IsFirstTimeOpenGameUndefined
        {
            get
            {
                System.DateTime firstTimeOpenGame = FirstTimeOpenGame;
                System.DateTime undefinedTime = new System.DateTime(1, 1, 1);

                return firstTimeOpenGame == undefinedTime;
            }
        }

        #endregion // Save Data Getter/Setter

        #region Methods

        public static void IncreaseNumberOfTimeOpenGame()
        {
            // Increase the number of time open game
            NumberOfTimeOpenGame = NumberOfTimeOpenGame + 1;

            // Update last time open game (the one before kept to count a new day)
            System.DateTime previousTimeOpenGame = LastTimeOpenGame;
            // The previous launch time must be read before this overwrite, because the day count
            // below compares against it.
            LastTimeOpenGame = System.DateTime.Now;

            // Check if is first open game
            if (IsFirstTimeOpenGameUndefined)
            {
                // Increase the number of day open game
                NumberOfDayOpenGame = NumberOfDayOpenGame + 1;

                // Update first time open
                FirstTimeOpenGame = LastTimeOpenGame;
            }
            else
            {
                // A new day counts once the clock reaches midnight after the previous launch's
                // date: a launch at 23:50 followed by one at 00:10 adds a day, while several
                // launches on the same date add nothing.
                System.DateTime nextDay = previousTimeOpenGame.Date.AddDays(1);
                if (nextDay <= System.DateTime.Now)
                {

                    // Increase the number of day open game
                    NumberOfDayOpenGame = NumberOfDayOpenGame + 1;
                }
            }
        }

        public static bool IsIn24hFromFirstTimeOpenGame()
        {
            System.DateTime now = System.DateTime.Now;
            // Uses local time, so moving the device clock changes the result; a clock set before
            // the first launch gives a negative span, which still counts as within 24 hours.
            bool isIn24h = (now - FirstTimeOpenGame).TotalHours <= 24f;

            return isIn24h;
        }

        /// <summary>
        /// Retention 7 Days
        /// </summary>
        public static int GetRetention()
        {
            // Caps the distinct-day count: 3 days returns 3, and 10 days returns 7.
            const int PERIOD = 7;

            return NumberOfDayOpenGame <= PERIOD
                ? NumberOfDayOpenGame
                : PERIOD;
        }

        #endregion // Methods
    }
}
