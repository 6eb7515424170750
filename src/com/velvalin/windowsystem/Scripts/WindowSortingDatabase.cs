/*
 * Holds the serialized window sorting settings: a per-window config of option flags and a Z
 * offset, and a project-wide database asset that maps sorting layer ids to their starting
 * order-in-layer. Code reaches the database through a static Instance that loads it from Resources
 * on first use. A lookup first turns an id into a list index through a dictionary built lazily
 * from the serialized list, then reads that entry's spacingStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.WindowSystem
{
    /// <summary>
    /// Per-window sorting settings edited in the Inspector; the fields are private with read-only
    /// accessors, so the values come only from serialized data.
    /// </summary>
    [Serializable]
    public class WindowSortingConfig
    {
        [SerializeField] private bool useWindowSorting;
        public bool UseWindowSorting => useWindowSorting;
        [SerializeField] private int windowSortingLayerId;
        public int WindowSortingLayerId => windowSortingLayerId;

        [SerializeField] private bool windowExclusiveLayer;
        /// <summary>
        /// Each option field is a SortingOptionFlags bit set, chosen separately for screen-space
        /// overlay, world-space and nested world-space canvases.
        /// </summary>
        [SerializeField] private SortingOptionFlags screenSpaceOverlaySortingOptionFlags;
        [SerializeField] private SortingOptionFlags worldSpaceSortingOptionFlags;
        [SerializeField] private SortingOptionFlags nestedWorldSpaceSortingOptionFlags;
        [SerializeField] private float worldSpaceZPositionOffset;

        public bool WindowExclusiveLayer => windowExclusiveLayer;
        public SortingOptionFlags ScreenSpaceOverlaySortingOptionFlags => screenSpaceOverlaySortingOptionFlags;
        public SortingOptionFlags WorldSpaceSortingOptionFlags => worldSpaceSortingOptionFlags;
        public SortingOptionFlags NestedWorldSpaceSortingOptionFlags => nestedWorldSpaceSortingOptionFlags;

        public float GetWorldSpaceZPositionOffset()
        {
            return worldSpaceZPositionOffset;
        }
    }

    /// <summary>
    /// The values are powers of two, so options combine, e.g. SetAsLastSibling |
    /// SyncAboveOrderInLayer = 1 | 4 = 5; zero means no option is set.
    /// </summary>
    [Flags]
    public enum SortingOptionFlags
    {
        DoNotUseThisValue = 0,
        SetAsLastSibling = 1,
        SyncOrderInLayer = 2,
        SyncAboveOrderInLayer = 4,
        SyncBelowOrderInLayer = 8
    }

    [CreateAssetMenu(fileName = "Window Sorting Database", menuName = "VelvaLin/Window System/Window Sorting Database")]
    [Serializable]
    public class WindowSortingDatabase : ScriptableObject
    {
        public const string windowSortingDatabaseFolderPath = "VelvaLin/WindowSystem/Window Sorting Database";
        public const string windowSortingDatabaseAssetPath = windowSortingDatabaseFolderPath + ".asset";
        private static WindowSortingDatabase instance;
        /// <summary>
        /// Loads by a Resources path without extension; if no asset exists there, Resources.Load
        /// returns null, instance stays null, and the next access tries again.
        /// </summary>
        public static WindowSortingDatabase Instance => instance != null ? instance : instance = Resources.Load<WindowSortingDatabase>(windowSortingDatabaseFolderPath);

        [SerializeField]
        private int activeWindowCapacityPerLayer;

        [SerializeField]
        private List<WindowSortingLayerData> listWindowSortingLayerData;

        /// <summary>
        /// Not serialized, so it is rebuilt from the list after each load; once built, it does not
        /// follow later changes to the list.
        /// </summary>
        private Dictionary<int, int> dictIdToIndex;
        private Dictionary<int, int> DictIdToIndex
        {
            get
            {
                if (dictIdToIndex == null)
                {
                    dictIdToIndex = new Dictionary<int, int>();
                    // A null list throws here, and Dictionary.Add throws on a repeated id, so
                    // every layer id must be unique.
                    foreach (var windowSortingLayerData in listWindowSortingLayerData)
                    {
                        // IndexOf searches from the start, so the build is quadratic in layer
                        // count; for the list [id 10, id 20] it yields {10→0, 20→1}.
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

        /// <summary>
        /// An unknown id throws rather than returning a default index, so callers never get an
        /// out-of-range index back.
        /// </summary>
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

        /// <summary>
        /// Example: with layers [{id 10, spacingStart 0}, {id 20, spacingStart 100}], id 20 maps to
        /// index 1 and returns 100.
        /// </summary>
        public int GetStartOrderInLayer(int windowSortingLayerId)
        {
            var index = GetLayerIndexById(windowSortingLayerId);
            return listWindowSortingLayerData[index].spacingStart;
        }
    }
}
