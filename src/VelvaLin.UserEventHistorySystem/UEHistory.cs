/*
 * Keeps per-day and all-time float tallies of named events, optionally qualified by a parameter,
 * inside the save-game tree and announces each change on a shared subject. Every public entry
 * point normalizes the name and parameter and builds a key of the form name or name!parameter. It
 * then reads or writes under userEventHistory/date/<day>/<key> or userEventHistory/total/<key>.
 * Plus and Set update the day node, keep the total node in step, then publish through onChanged;
 * readers only look up nodes and return 0 when nothing is stored. List and range overloads just
 * sum the single-key lookups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VelvaLin.SaveGameSystem;
using VelvaLin.RxSystem;

namespace VelvaLin.UserEventHistorySystem
{
    public static class UEHistory
    {
        /// <summary>
        /// Emits the normalized name and parameter after each successful Plus or Set, and whenever
        /// PostOnChanged is called directly.
        /// </summary>
        public static readonly Subject<OnUEHChangedData> onChanged = new Subject<OnUEHChangedData>();

        /// <summary>
        /// Resolved again on every access rather than cached, so DateNode and TotalNode always walk
        /// from whatever node SaveGameController currently returns for this key.
        /// </summary>
        private static SGNode UserEventHistoryNode => SaveGameController.GetRuntimeOrArchivedNode(userEventHistory_key);

        private const string userEventHistory_key = "userEventHistory";
        private const string date_key = "date";
        private const string total_key = "total";

        private static SGNode DateNode => UserEventHistoryNode.GetSubNode(date_key);
        private static SGNode TotalNode => UserEventHistoryNode.GetSubNode(total_key);

        /// <summary>
        /// Returns false only when the name is null or empty, which makes writers do nothing and
        /// readers return 0. Spaces become underscores in both parts, so "level up" with parameter
        /// "stage 2" yields key "level_up!stage_2". A null or empty parameter is left as is and
        /// drops the "!" suffix.
        /// </summary>
        private static bool ValidateAndTryFixNameAndParameter(ref string eventName, ref string eventParameter)
        {
            if (!ValidateAndTryFixName(ref eventName))
                return false;
            if (!string.IsNullOrEmpty(eventParameter))
            {
                eventParameter = eventParameter.Replace(" ", "_");
            }

            return true;
        }

        private static bool ValidateAndTryFixName(ref string eventName)
        {
            if (string.IsNullOrEmpty(eventName))
                return false;
            eventName = eventName.Replace(" ", "_");
            return true;
        }

        public static void PostOnChanged(string eventName, string eventParameter)
        {
            onChanged.OnNext(new OnUEHChangedData() { eventName = eventName, eventParameter = eventParameter });
        }

        /// <summary>
        /// Year, month and day are joined by underscores without zero padding, so month 3 is
        /// written as "3". The time of day is discarded, so any two DateTimes on the same calendar
        /// day share one node.
        /// </summary>
        private static string DateToString(DateTime date)
        {
            int year = date.Year;
            int month = date.Month;
            int day = date.Day;

            return $"{year}_{month}_{day}";
        }

        /// <summary>
        /// Reverses DateToString; a string with fewer than three parts, or with non-numeric parts,
        /// throws.
        /// </summary>
        private static DateTime StringToDate(string dateString)
        {
            string[] parts = dateString.Split('_');
            return new DateTime(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
        }

        /// <summary>
        /// Reads the day value (0 if absent), adds amount and caches it back. When playtest mode is
        /// on, a sibling key with " (Playtest)" appended receives the same increment, but the total
        /// node only tracks the plain key.
        /// </summary>
        public static void PlusAmountOfDate(DateTime date, string eventName, string eventParameter, float amount)
        {
            if (!ValidateAndTryFixNameAndParameter(ref eventName, ref eventParameter))
                return;

            string dateString = DateToString(date);
            string key = eventName + (string.IsNullOrEmpty(eventParameter) ? "" : "!" + eventParameter);
            var sgNode = DateNode.GetSubNode(dateString, key);
            float _amount;

            if (PlaytestMode.mode == PlaytestMode.Mode.Disable)
            {
                if (!sgNode.TryGet(out _amount))
                    _amount = 0;
                _amount = _amount + amount;
                sgNode.Cache(_amount);
            }
            else
            {
                if (!sgNode.TryGet(out _amount))
                    _amount = 0;
                _amount = _amount + amount;
                sgNode.Cache(_amount);

                string keyPlaytest = key + " (Playtest)";
                var sgNodePlaytest = DateNode.GetSubNode(dateString, keyPlaytest);

                if (!sgNodePlaytest.TryGet(out _amount))
                    _amount = 0;
                _amount = _amount + amount;
                sgNodePlaytest.Cache(_amount);
            }

            // The total grows by the same amount as the day, e.g. total 10 plus 2 becomes 12.
            var totalNode = TotalNode.GetSubNode(key);
            if (!totalNode.TryGet(out float totalAmount))
                totalAmount = 0;
            totalNode.Cache(totalAmount + amount);

            PostOnChanged(eventName, eventParameter);
        }

        public static void PlusAmountOfDate(DateTime date, string eventName, float amount)
        {
            PlusAmountOfDate(date, eventName, null, amount);
        }

        /// <summary>
        /// Overwrites rather than adds. The previous day value is read first so the total can be
        /// shifted by the difference: old day 3, total 10, new amount 5 gives total 10 + 5 - 3 =
        /// 12. In playtest mode the " (Playtest)" key is set to the same amount but is not counted
        /// into the total.
        /// </summary>
        public static void SetAmountOfDate(DateTime date, string eventName, string eventParameter, float amount)
        {
            if (!ValidateAndTryFixNameAndParameter(ref eventName, ref eventParameter))
                return;

            string dateString = DateToString(date);
            string key = eventName + (string.IsNullOrEmpty(eventParameter) ? "" : "!" + eventParameter);
            var sgNode = DateNode.GetSubNode(dateString, key);

            // Must be read before the Cache calls below, otherwise the delta applied to the total
            // would be zero.
            if (!sgNode.TryGet(out float oldAmount))
                oldAmount = 0;

            if (PlaytestMode.mode == PlaytestMode.Mode.Disable)
            {
                sgNode.Cache(amount);
            }
            else
            {
                sgNode.Cache(amount);

                string keyPlaytest = key + " (Playtest)";
                var sgNodePlaytest = DateNode.GetSubNode(dateString, keyPlaytest);
                sgNodePlaytest.Cache(amount);
            }

            var totalNode = TotalNode.GetSubNode(key);
            if (!totalNode.TryGet(out float totalAmount))
                totalAmount = 0;
            totalNode.Cache(totalAmount + amount - oldAmount);

            PostOnChanged(eventName, eventParameter);
        }

        public static void SetAmountOfDate(DateTime date, string eventName, float amount)
        {
            SetAmountOfDate(date, eventName, null, amount);
        }

        /// <summary>
        /// Returns 0 both for an invalid name and for a key never written on that day.
        /// </summary>
        public static float GetAmountOfDate(DateTime date, string eventName, string eventParameter)
        {
            if (!ValidateAndTryFixNameAndParameter(ref eventName, ref eventParameter))
                return 0;

            string dateString = DateToString(date);
            string key = eventName + (string.IsNullOrEmpty(eventParameter) ? "" : "!" + eventParameter);
            var sgNode = DateNode.GetSubNode(dateString, key);

            if (!sgNode.TryGet(out float amount))
                return 0;

            return amount;
        }

        /// <summary>
        /// A null list yields 0, and entries with null or empty names contribute 0 rather than
        /// throwing.
        /// </summary>
        public static float GetAmountOfDate(DateTime date, List<UEHSearchData> listSearchData)
        {
            if (listSearchData == null)
                return 0;

            float amount = 0;
            foreach (var item in listSearchData)
                amount = amount + GetAmountOfDate(date, item.name, item.parameter);

            return amount;
        }

        public static float GetAmountOfDate(DateTime date, string eventName)
        {
            return GetAmountOfDate(date, eventName, null);
        }

        public static float GetAmountOfDate(DateTime date, List<string> listEventName)
        {
            if (listEventName == null)
                return 0;

            float amount = 0;
            foreach (var item in listEventName)
                amount = amount + GetAmountOfDate(date, item, null);

            return amount;
        }

        /// <summary>
        /// Sums every calendar day from fromDate up to toDate inclusive. The loop checks the bound
        /// only after adding, so fromDate is always counted once, even if it is later than toDate.
        /// AddDays keeps the time of day, so with fromDate at 10:00 and toDate at midnight of the
        /// last day, that last day is skipped because its 10:00 step is already past toDate.
        /// </summary>
        public static float GetAmountInDateRange(DateTime fromDate, DateTime toDate, string eventName, string eventParameter)
        {
            if (!ValidateAndTryFixNameAndParameter(ref eventName, ref eventParameter))
                return 0;

            float amount = 0;
            DateTime iterateDate = fromDate;
            while (true)
            {
                amount = amount + GetAmountOfDate(iterateDate, eventName, eventParameter);
                iterateDate = iterateDate.AddDays(1);
                if (iterateDate > toDate)
                    break;
            }

            return amount;
        }

        public static float GetAmountInDateRange(DateTime fromDate, DateTime toDate, List<UEHSearchData> listKeyToSearch)
        {
            if (listKeyToSearch == null)
                return 0;

            float amount = 0;
            foreach (var item in listKeyToSearch)
                amount = amount + GetAmountInDateRange(fromDate, toDate, item.name, item.parameter);

            return amount;
        }

        public static float GetAmountInDateRange(DateTime fromDate, DateTime toDate, string eventName)
        {
            return GetAmountInDateRange(fromDate, toDate, eventName, null);
        }

        public static float GetAmountInDateRange(DateTime fromDate, DateTime toDate, List<string> listEventName)
        {
            if (listEventName == null)
                return 0;

            float amount = 0;
            foreach (var item in listEventName)
                amount = amount + GetAmountInDateRange(fromDate, toDate, item);

            return amount;
        }

        /// <summary>
        /// Reads the running all-time value that Plus and Set maintain under the total node,
        /// without scanning any day nodes.
        /// </summary>
        public static float GetTotalAmount(string eventName, string eventParameter)
        {
            if (!ValidateAndTryFixNameAndParameter(ref eventName, ref eventParameter))
                return 0;

            string key = eventName + (string.IsNullOrEmpty(eventParameter) ? "" : "!" + eventParameter);
            var sgNode = TotalNode.GetSubNode(key);

            if (!sgNode.TryGet(out float amount))
                return 0;

            return amount;
        }

        public static float GetTotalAmount(List<UEHSearchData> listSearchData)
        {
            if (listSearchData == null)
                return 0;

            float amount = 0;
            foreach (var item in listSearchData)
                amount = amount + GetTotalAmount(item.name, item.parameter);

            return amount;
        }

        public static float GetTotalAmount(string eventName)
        {
            return GetTotalAmount(eventName, null);
        }

        public static float GetTotalAmount(List<string> listEventName)
        {
            if (listEventName == null)
                return 0;

            float amount = 0;
            foreach (var item in listEventName)
                amount = amount + GetTotalAmount(item, null);

            return amount;
        }

        /// <summary>
        /// Uses the local calendar day from DateTime.Today.
        /// </summary>
        public static void PlusAmountToday(string eventName, float amount)
        {
            PlusAmountOfDate(DateTime.Today, eventName, amount);
        }

        public static void PlusAmountToday(string eventName, string eventParameter, float amount)
        {
            PlusAmountOfDate(DateTime.Today, eventName, eventParameter, amount);
        }

        /// <summary>
        /// The int converts to float implicitly.
        /// </summary>
        public static void PlusAmountToday(string eventName, int amount)
        {
            PlusAmountOfDate(DateTime.Today, eventName, amount);
        }

        /// <summary>
        /// The explicit cast to float may lose precision for large or highly fractional decimal
        /// values.
        /// </summary>
        public static void PlusAmountToday(string eventName, decimal amount)
        {
            PlusAmountOfDate(DateTime.Today, eventName, (float)amount);
        }
    }
}
