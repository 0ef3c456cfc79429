using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// A disk drive (Win32_DiskDrive) with the logical disks on its partitions.
    /// </summary>
    public class StorageDeviceInfo
    {
        public string Caption { get; set; }
        public string InterfaceType { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareRevision { get; set; }
        public string Size { get; set; }
        public List<LogicalDiskInfo> LogicalDisks { get; set; } = new List<LogicalDiskInfo>();
    }
}
