using System;

namespace Entity
{
    /// <summary>
    /// The installed updates (Win32_QuickFixEngineering).
    /// </summary>
    public class SoftwareUpdatesInfo
    {
        public int InstalledUpdates { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
