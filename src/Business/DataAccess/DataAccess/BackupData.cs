using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The Windows backup summary (MSFT_WBSummary); no instance means no backup was ever made.
    /// </summary>
    public class BackupData : IBackupData
    {
        public BackupInfo Read()
        {
            var summary = Wmi.Query("SELECT LastSuccessfulBackupTime, NextBackupTime FROM MSFT_WBSummary", @"root\Microsoft\Windows\Backup").FirstOrDefault();
            return summary == null ? new BackupInfo() : new BackupInfo
            {
                LastBackup = Util.ParseWmiDate(summary["LastSuccessfulBackupTime"]),
                NextBackup = Util.ParseWmiDate(summary["NextBackupTime"])
            };
        }
    }
}
