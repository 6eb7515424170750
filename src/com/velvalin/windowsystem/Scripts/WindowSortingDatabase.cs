using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
    [Serializable]
    public class WindowSortingConfig
    {
        [SerializeField] private bool useWindowSorting;
        public bool UseWindowSorting => useWindowSorting;
        [SerializeField] private int windowSortingLayerId;
        public int WindowSortingLayerId => windowSortingLayerId;
    }

    [CreateAssetMenu(fileName = "Window Sorting Database", menuName = "VelvaLin/Window System/Window Sorting Database")]
    [Serializable]
    public class WindowSortingDatabase : ScriptableObject
    {
        public const string windowSortingDatabaseFolderPath = "VelvaLin/WindowSystem/Window Sorting Database";
        public const string windowSortingDatabaseAssetPath = windowSortingDatabaseFolderPath + ".asset";
        private static WindowSortingDatabase instance;
        public static WindowSortingDatabase Instance => instance;

        [SerializeField]
        private int activeWindowCapacityPerLayer;

        [SerializeField]
        private List<WindowSortingLayerData> listWindowSortingLayerData;

        private Dictionary<int, int> dictIdToIndex;
        private Dictionary<int, int> DictIdToIndex
        {
            get
            {
                if (dictIdToIndex == null)
                {
                    dictIdToIndex = new Dictionary<int, int>();
                    foreach (var windowSortingLayerData in listWindowSortingLayerData)
                    {
                        dictIdToIndex.Add(windowSortingLayerData.id, listWindowSortingLayerData.IndexOf(windowSortingLayerData));
                    }
                }
                return dictIdToIndex;
            }
        }

        [Serializable]
        public class WindowSortingLayerData
        {
            public int id;
            public string name;
            public int spacingStart;
        }

        public int GetLayerIndexById(int windowSortingLayerId)
        {
            if (DictIdToIndex.TryGetValue(windowSortingLayerId, out int windowSortingLayerIndex))
            {
                return windowSortingLayerIndex;
            }
            else
            {
                throw new Exception($"WindowSortingLayerId = {windowSortingLayerId} does not exist!");
            }
        }

        public int GetStartOrderInLayer(int windowSortingLayerId)
        {
            var index = GetLayerIndexById(windowSortingLayerId);
            return listWindowSortingLayerData[index].spacingStart;
        }
    }
}
