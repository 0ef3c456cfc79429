/*
 * Every reader here goes through the configuration-history data object, and most go through
 * Entries, which keeps the entries of one year and month, optionally of one day and one category;
 * Read turns them into key:value dictionaries. The small per-category classes only fix the
 * category name, and pass day as null for the monthly view. Each call rebuilds the history, so the
 * first call of a day also takes and stores a new snapshot. GetConfHistoryData counts entries per
 * day instead of listing them, and the critical events of a day are paged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.DataAccessFactory;
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

// The readers of the configuration history (ConfigurationHistoryData), by month and by day of
// the month; day, month and year are numbers, as text.
namespace Business
{
    public static class ConfHistoryBusiness
    {
        /// <summary>
        /// The categories each day is counted in; a category with no entries that day still
        /// appears, with the count "0".
        /// </summary>
        private static readonly string[] Categories = { "Hardware", "Software", "Startup", "Service", "RestorePoint", "CriticalEvent" };

        /// <summary>For each day of the month that has entries, how many of each category.</summary>
        public static List<Dictionary<string, string>> GetConfHistoryData(string month, string year)
        {
            // The history arrives sorted by date, so the days come out ascending, and days without
            // entries are absent. Example: day 5 with two Hardware entries and one CriticalEvent
            // gives Day "5", Hardware "2", Software "0", Startup "0", Service "0", RestorePoint
            // "0", CriticalEvent "1", and the marker DIV "DIV".
            return Entries(null, null, month, year).GroupBy(e => e.Date.Day).Select(day => Categories
                    .Select(c => KeyValuePair.Create(c, day.Count(e => e.Category == c).ToString()))
                    .Prepend(KeyValuePair.Create("Day", day.Key.ToString())).Append(KeyValuePair.Create("DIV", "DIV"))
                    .ToDictionary(e => e.Key, e => e.Value))
                .ToList();
        }

        /// <summary>Takes a snapshot now, whether or not there is one of today.</summary>
        public static void GetConfHistoryForcedData()
        {
            // History(true) takes and saves a snapshot even when one of today exists; the change
            // list it returns is dropped.
            DataFactory.Create<IConfigurationHistoryData>().History(true);
        }

        /// <summary>The entries of a category (all when null) in a month, or on one day of it when day is given.</summary>
        internal static List<ConfigurationChangeInfo> Entries(string category, string day, string month, string year)
        {
            // Month, year and day are parsed again for every entry, and text that is not a number
            // throws FormatException; a null category or day widens the filter instead of matching
            // nothing.
            return DataFactory.Create<IConfigurationHistoryData>().History(false)
                .Where(e => (category == null || e.Category == category) && e.Date.Year == Convert.ToInt32(year) && e.Date.Month == Convert.ToInt32(month)
                    && (day == null || e.Date.Day == Convert.ToInt32(day)))
                .ToList();
        }

        internal static List<Dictionary<string, string>> Read(string category, string day, string month, string year)
        {
            return Util.ConvertToListDictionary(Entries(category, day, month, year));
        }
    }

    public static class ConfHistoryHardwareChangeBusiness
    {
        public static List<Dictionary<string, string>> GetProgramHardwareChangeDataByDay(string day, string month, string year) { return ConfHistoryBusiness.Read("Hardware", day, month, year); }

        public static List<Dictionary<string, string>> GetProgramHardwareChangeDataByMonth(string month, string year) { return ConfHistoryBusiness.Read("Hardware", null, month, year); }
    }

    /// <summary>The services that start automatically.</summary>
    public static class ConfHistoryInitServiceBusiness
    {
        public static List<Dictionary<string, string>> GetProgramInitServiceDataByDay(string day, string month, string year) { return ConfHistoryBusiness.Read("Service", day, month, year); }

        public static List<Dictionary<string, string>> GetProgramInitServiceDataByMonth(string month, string year) { return ConfHistoryBusiness.Read("Service", null, month, year); }
    }

    public static class ConfHistoryStartupBusiness
    {
        public static List<Dictionary<string, string>> GetProgramStartupDataByDay(string day, string month, string year) { return ConfHistoryBusiness.Read("Startup", day, month, year); }

        public static List<Dictionary<string, string>> GetProgramStartupDataByMonth(string month, string year) { return ConfHistoryBusiness.Read("Startup", null, month, year); }
    }

    public static class ConfHistorySoftwareChangeBusiness
    {
        /// <summary>Every software change of the history.</summary>
        public static List<Dictionary<string, string>> GetProgramSoftwareChangeData()
        {
            // Unlike the by-day and by-month readers, there is no date filter here: every software
            // change ever recorded, oldest first.
            return Util.ConvertToListDictionary(DataFactory.Create<IConfigurationHistoryData>().History(false).Where(e => e.Category == "Software").ToList());
        }

        public static List<Dictionary<string, string>> GetProgramSoftwareChangeDataByDay(string day, string month, string year) { return ConfHistoryBusiness.Read("Software", day, month, year); }

        public static List<Dictionary<string, string>> GetProgramSoftwareChangeDataByMonth(string month, string year) { return ConfHistoryBusiness.Read("Software", null, month, year); }
    }

    public static class ConfHistoryRestorePointBusiness
    {
        public static List<Dictionary<string, string>> GetRestorePointDataByDay(string day, string month, string year) { return ConfHistoryBusiness.Read("RestorePoint", day, month, year); }

        public static List<Dictionary<string, string>> GetRestorePointDataByMonth(string month, string year) { return ConfHistoryBusiness.Read("RestorePoint", null, month, year); }
    }

    public static class ConfHistoryCriticalEvents
    {
        private const int PAGE_SIZE = 10;

        /// <summary>One page of the day's critical events, page 1 first, PAGE_SIZE to a page.</summary>
        public static List<Dictionary<string, string>> GetCriticalEventsDataByDay(string day, string month, string year, int paging)
        {
            // Example: page 1 skips 0 and takes entries 1 to 10, page 3 skips 20 and takes 21 to
            // 30; a page past the end is empty, and page 0 or below acts like page 1, since Skip
            // treats a negative count as 0.
            return ConfHistoryBusiness.Read("CriticalEvent", day, month, year).Skip((paging - 1) * PAGE_SIZE).Take(PAGE_SIZE).ToList();
        }

        /// <summary>
        /// The month's critical events are returned whole, without paging.
        /// </summary>
        public static List<Dictionary<string, string>> GetCriticalEventsDataByMonth(string month, string year) { return ConfHistoryBusiness.Read("CriticalEvent", null, month, year); }
    }
}
