using System;
using System.Collections.Generic;
using Business.DataAccess.DataAccess;
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business
{
    public class BackupBusiness : Business<BackupInfo, IBackupData>
    {
        /// <summary>"rnrApp": the folder of the backup and recovery program (rnr_simple.exe).</summary>
        public static Dictionary<string, string> GetRnRInformation()
        {
            return new Dictionary<string, string> { { "rnrApp", Wmi.InstallLocation("Backup and Recovery") } };
        }

        /// <summary>Starts the recovery program okr.exe in the folder of the system recovery.</summary>
        public static Dictionary<string, string> RunOKR()
        {
            Util.RunApplication(Wmi.InstallLocation("System Recovery") + "okr.exe", null, false);
            return new Dictionary<string, string> { { "RunOKR", "true" } };
        }

        /// <summary>BackupPerformance: no backup, or the last one is older than the threshold in days.</summary>
        public Alert GetMainAlert(List<Alert> alerts, BackupInfo info)
        {
            return MainAlert(alerts, "BackupPerformance", threshold => info.LastBackup == null || info.LastBackup < DateTime.Now.AddDays(-threshold));
        }
    }
}
