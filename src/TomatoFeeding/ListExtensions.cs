using System.Collections.Generic;
using UnityEngine;

namespace TomatoFeeding
{
    public static class ListExtensions
    {
        /// <summary>A random item of the list (default when empty).</summary>
        public static T Random<T>(this List<T> list)
        {
            return list.Count == 0 ? default : list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
