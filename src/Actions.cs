using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Entity;

namespace RenvoVel
{
    /// <summary>
    /// The program's housekeeping of its app-data files, and the Windows tools it opens for the user.
    /// </summary>
    public class Actions
    {
        private static readonly string[] DefaultFiles = { "Alerts.xml", "Settings.xml", "UserSettings.xml" };

        /// <summary>Creates the app-data folder and copies the shipped defaults that are missing.</summary>
        public void checkIfAppDataFilesExist()
        {
            foreach (string name in DefaultFiles)
                Util.AppDataFile(name);
        }

        /// <summary>On the user's first run, logs it and records that it happened.</summary>
        public void checkIfFirstTime()
        {
            string file = Util.AppDataFile("UserSettings.xml");
            UserSettingsInfo settings = Util.ReadXml<UserSettingsInfo>(file);
            if (settings.FirstTime)
            {
                Logger.getInstance().info("First run for this user");
                settings.FirstTime = false;
                Util.WriteXml(file, settings);
            }
        }

        public void RemoveDisabledAlertsFromXml()
        {
            StaticFields.AlertsXML.RemoveAll(alert => !alert.Enabled);
        }

        /// <summary>Opens the Windows properties view of a shared folder.</summary>
        public static List<Dictionary<string, string>> ShowProperties(string path)
        {
            return Open("ShowProperties", "rundll32.exe", "shell32.dll,SHObjectProperties \"" + path + "\"");
        }

        /// <summary>Creates the performance-monitor alert on committed memory over 90 %.</summary>
        public static List<Dictionary<string, string>> CreateAlertMemory()
        {
            new PerformanceMonitor.Alerts().AddAlert("LORRILIA Memory", @"\Memory\% Committed Bytes In Use>90", 15, true);
            return new List<Dictionary<string, string>> { new Dictionary<string, string> { { "CreateAlertMemory", "true" } } };
        }

        public static List<Dictionary<string, string>> RunDeviceManeger()
        {
            return Open("RunDeviceManeger", "mmc.exe", "devmgmt.msc");
        }

        public static List<Dictionary<string, string>> ShowTM()
        {
            return Open("ShowTM", "taskmgr.exe", string.Empty);
        }

        /// <summary>Opens a folder in the Windows explorer; false when the explorer can't be started.</summary>
        public static bool OpenFolder(string folderPath)
        {
            try
            {
                Open("OpenFolder", "explorer.exe", "\"" + folderPath + "\"");
                return true;
            }
            catch (Win32Exception)
            {
                return false;
            }
        }

        internal static List<Dictionary<string, string>> Open(string key, string program, string arguments)
        {
            Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false });
            return new List<Dictionary<string, string>> { new Dictionary<string, string> { { key, "true" } } };
        }
    }
}
