using System;
using System.Collections.Generic;

namespace VelvaLin.UtilitySystem
{
    public static class StringUtility
    {
        /// <summary>The comma-separated parts of the text, trimmed, empty parts left out.</summary>
        public static List<string> Split(string text)
        {
            // Example: " a, ,b " gives ["a", "b"], and an empty string gives an empty list. Null
            // text throws NullReferenceException.
            return new List<string>(text.Split(',')).ConvertAll(part => part.Trim()).FindAll(part => part.Length > 0);
        }
    }
}
