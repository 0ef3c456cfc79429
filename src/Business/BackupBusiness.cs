using System;
using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class BackupBusiness : Business<BackupInfo, IBackupData>
    {
        /// <summary>BackupPerformance: no backup, or the last one is older than the threshold in days.</summary>
        public Alert GetMainAlert(List<Alert> alerts, BackupInfo info)
        {
            return MainAlert(alerts, "BackupPerformance", threshold => info.LastBackup == null || info.LastBackup < DateTime.Now.AddDays(-threshold));
        }
    }
}
