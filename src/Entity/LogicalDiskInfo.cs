namespace Entity
{
    /// <summary>
    /// A logical disk (Win32_LogicalDisk); sizes in bytes.
    /// </summary>
    public class LogicalDiskInfo
    {
        public string Caption { get; set; }
        public string VolumeSerialNumber { get; set; }
        public string FileSystem { get; set; }
        public string Size { get; set; }
        public string FreeSpace { get; set; }
    }
}
