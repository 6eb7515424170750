/*
 * Converts a DateTime to whole Unix seconds; local times are first moved to UTC, and fractions are
 * truncated.
 */
using System;

namespace VelvaLin.SaveGameSystem.Utils
{
    public static class Time
    {
        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long ConvertToSecondsSince1970(DateTime time) => (long)(time.ToUniversalTime() - epoch).TotalSeconds;
    }
}
