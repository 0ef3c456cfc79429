/*
 * The change history is derived, not stored: Snapshots loads the saved snapshots and adds a fresh
 * one when none is of today or when forced, then History compares each snapshot with the one
 * before it per category and adds restore points and System-log errors read live from WMI. Read
 * condenses that list into counts per category, while History(bool) hands the full list to the
 * business readers. Both paths can write the snapshot file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The configuration history. The program keeps snapshots of WMI in ConfigurationHistory.xml
    /// in app data: the devices (Win32_PnPEntity), installed programs (Win32_Product), start-up
    /// programs (Win32_StartupCommand) and automatic services (Win32_Service); what differs
    /// between two snapshots is a change. Restore points (root\default SystemRestore) and critical
    /// events (Win32_NTLogEvent errors of the System log) come from WMI with their dates.
    /// </summary>
    public class ConfigurationHistoryData : IConfigurationHistoryData
    {
        /// <summary>
        /// Only these four categories are compared between snapshots; Items maps each to its list.
        /// </summary>
        private static readonly string[] Categories = { "Hardware", "Software", "Startup", "Service" };

        public ConfigurationHistoryInfo Read()
        {
            List<ConfigurationSnapshotInfo> snapshots = Snapshots(false);
            List<ConfigurationChangeInfo> history = History(snapshots);
            Func<string, int> count = category => history.Count(e => e.Category == category);
            // Snapshots never returns an empty list, since an empty one triggers a new snapshot,
            // so Last() always finds the latest.
            return new ConfigurationHistoryInfo
            {
                LastSnapshot = snapshots.Last().Date,
                HardwareChanges = count("Hardware"),
                SoftwareChanges = count("Software"),
                StartupChanges = count("Startup"),
                ServiceChanges = count("Service"),
                RestorePoints = count("RestorePoint"),
                CriticalEvents = count("CriticalEvent")
            };
        }

        public List<ConfigurationChangeInfo> History(bool forced)
        {
            return History(Snapshots(forced));
        }

        private static List<ConfigurationChangeInfo> History(List<ConfigurationSnapshotInfo> snapshots)
        {
            var history = new List<ConfigurationChangeInfo>();
            // Starting at 1 pairs each snapshot with its predecessor, so a single snapshot yields
            // no Added or Removed entries; each change is dated with the later snapshot.
            for (int i = 1; i < snapshots.Count; i++)
            {
                foreach (string category in Categories)
                {
                    List<string> before = Items(snapshots[i - 1], category), after = Items(snapshots[i], category);
                    // Example: before [A, A, B] and after [A, C] give Added C, then Removed A and
                    // B, since only one A is matched.
                    history.AddRange(Except(after, before).Select(name => Entry(snapshots[i].Date, category, name, "Added")));
                    history.AddRange(Except(before, after).Select(name => Entry(snapshots[i].Date, category, name, "Removed")));
                }
            }
            // A restore point carries its type as the change text; a critical event carries its
            // event code, and EventType 1 selects error events.
            history.AddRange(Wmi.Query("SELECT Description, CreationTime, RestorePointType FROM SystemRestore", @"root\default")
                .Select(r => Entry(Util.ParseWmiDate(r["CreationTime"]).Value, "RestorePoint", Wmi.Text(r, "Description"), Wmi.Text(r, "RestorePointType"))));
            history.AddRange(Wmi.Query("SELECT TimeGenerated, SourceName, EventCode, Message FROM Win32_NTLogEvent WHERE Logfile = 'System' AND EventType = 1")
                .Select(e => Entry(Util.ParseWmiDate(e["TimeGenerated"]).Value, "CriticalEvent", Wmi.Text(e, "SourceName") + ": " + Wmi.Text(e, "Message"), Wmi.Text(e, "EventCode"))));
            // OrderBy is stable, so entries with the same date keep the order they were added in.
            return history.OrderBy(e => e.Date).ToList();
        }

        /// <summary>The snapshots kept, after taking one when there is none of today yet, or always when forced.</summary>
        private static List<ConfigurationSnapshotInfo> Snapshots(bool forced)
        {
            string file = Util.AppDataFile("ConfigurationHistory.xml");
            List<ConfigurationSnapshotInfo> snapshots = File.Exists(file) ? Util.ReadXml<List<ConfigurationSnapshotInfo>>(file) : new List<ConfigurationSnapshotInfo>();
            // Comparing only the date part with today means the first call of each day adds a
            // snapshot, and the whole list, old snapshots included, is rewritten.
            if (forced || snapshots.Count == 0 || snapshots.Last().Date.Date != DateTime.Today)
            {
                snapshots.Add(TakeSnapshot());
                Util.WriteXml(file, snapshots);
            }
            return snapshots;
        }

        private static ConfigurationSnapshotInfo TakeSnapshot()
        {
            // Software items join name and version, so an upgrade shows as the old version Removed
            // and the new one Added; only automatic services are recorded.
            return new ConfigurationSnapshotInfo
            {
                Date = DateTime.Now,
                Hardware = Wmi.Query("SELECT Name FROM Win32_PnPEntity").Select(d => Wmi.Text(d, "Name")).ToList(),
                Software = Wmi.Query("SELECT Name, Version FROM Win32_Product").Select(p => Wmi.Text(p, "Name") + " " + Wmi.Text(p, "Version")).ToList(),
                Startup = Wmi.Query("SELECT Name FROM Win32_StartupCommand").Select(s => Wmi.Text(s, "Name")).ToList(),
                Service = Wmi.Query("SELECT DisplayName FROM Win32_Service WHERE StartMode = 'Auto'").Select(s => Wmi.Text(s, "DisplayName")).ToList()
            };
        }

        private static List<string> Items(ConfigurationSnapshotInfo snapshot, string category)
        {
            // Any category besides the first three falls through to Service.
            return category == "Hardware" ? snapshot.Hardware : category == "Software" ? snapshot.Software : category == "Startup" ? snapshot.Startup : snapshot.Service;
        }

        /// <summary>The items that the other list lacks, each instance of a repeated name counted.</summary>
        private static List<string> Except(List<string> items, List<string> others)
        {
            var unmatched = others.ToList();
            // List.Remove deletes one match and reports whether it found one, so each item of
            // others cancels at most one equal item.
            return items.Where(item => !unmatched.Remove(item)).ToList();
        }

        private static ConfigurationChangeInfo Entry(DateTime date, string category, string name, string change)
        {
            return new ConfigurationChangeInfo { Date = date, Category = category, Name = name, Change = change };
        }
    }
}
