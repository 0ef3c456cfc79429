using System;

namespace Entity
{
    /// <summary>
    /// The last and next backup (MSFT_WBSummary); null when there is none.
    /// </summary>
    public class BackupInfo
    {
        public DateTime? LastBackup { get; set; }
        public DateTime? NextBackup { get; set; }
    }
}
