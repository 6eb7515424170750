/*
 * DataManager keeps the last woken instance in a static field and nests InitData, which pairs a
 * callback with a timeout. AsyncInit.WaitFor polls a getter each frame on MonoManager's coroutine
 * runner and runs that callback once the getter returns non-null or the timeout passes.
 * InitGameConfig and HistoryMatchStack are single shared instances, and the game config holds one
 * flag.
 */
using System;
using System.Collections;
using UnityEngine;

namespace VelvaLin.Database
{
    public class DataManager : MonoBehaviour
    {
        /// <summary>
        /// Each Awake overwrites this, so it points at the DataManager woken last.
        /// </summary>
        public static DataManager instance;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>What to run once a piece of data is there, and how long to wait for it at most.</summary>
        public class InitData
        {
            public readonly Action onInited;
            public readonly float timeout;

            public InitData(Action onInited, float timeout)
            {
                this.onInited = onInited;
                this.timeout = timeout;
            }
        }
    }

    public class AsyncInit
    {
        public static readonly AsyncInit instance = new AsyncInit();

        /// <summary>Runs data.onInited once getter gives something, or when data.timeout seconds are over.</summary>
        public void WaitFor<T>(Func<T> getter, DataManager.InitData data)
        {
            MonoManager.Instance.StartCoroutine(IEWait());

            IEnumerator IEWait()
            {
                // The deadline is fixed at the start, so a timeout of 0 or less ends the wait at
                // once.
                float end = Time.time + data.timeout;
                // onInited runs in both cases, so it must check for the data itself. For example,
                // with a timeout of 3 and a getter that stays null, it runs after about 3 seconds
                // with nothing there. For a value-type T the null test is never true, so it runs
                // at once.
                while (getter() == null && Time.time < end)
                    yield return null;
                data.onInited();
            }
        }
    }

    public class InitGameConfig
    {
        public static readonly InitGameConfig instance = new InitGameConfig();

        public GameConfig gameConfig = new GameConfig();

        public class GameConfig
        {
            public bool sessionContinueMatchHistory;
        }
    }

    public class HistoryMatchStack
    {
        public static readonly HistoryMatchStack instance = new HistoryMatchStack();
    }
}
