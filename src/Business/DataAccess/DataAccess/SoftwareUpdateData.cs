/*
 * Counts the installed updates and finds the newest install date that parses.
 */
using System;
using System.Globalization;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The installed updates (Win32_QuickFixEngineering, InstalledOn as M/d/yyyy) and the newest date.
    /// </summary>
    public class SoftwareUpdateData : ISoftwareUpdateData
    {
        public SoftwareUpdatesInfo Read()
        {
            var updates = Wmi.Query("SELECT HotFixID, InstalledOn FROM Win32_QuickFixEngineering");
            // A date that does not parse becomes null, and Max over nullable dates skips nulls, so
            // LastUpdate is null only when no date parses or there are no updates;
            // InstalledUpdates still counts every update.
            var dates = updates.Select(u => DateTime.TryParse(Wmi.Text(u, "InstalledOn"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : (DateTime?)null);
            return new SoftwareUpdatesInfo { InstalledUpdates = updates.Count, LastUpdate = dates.Max() };
        }
    }
}
