using System;

namespace Entity
{
    /// <summary>
    /// A summary of the configuration history: its last snapshot and how many entries of each category it holds.
    /// </summary>
    public class ConfigurationHistoryInfo
    {
        public DateTime? LastSnapshot { get; set; }
        public int HardwareChanges { get; set; }
        public int SoftwareChanges { get; set; }
        public int StartupChanges { get; set; }
        public int ServiceChanges { get; set; }
        public int RestorePoints { get; set; }
        public int CriticalEvents { get; set; }
    }
}
