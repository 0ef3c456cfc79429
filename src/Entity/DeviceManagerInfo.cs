namespace Entity
{
    /// <summary>
    /// A device that reports a problem (Win32_PnPEntity.ConfigManagerErrorCode is not 0).
    /// </summary>
    public class DeviceManagerInfo
    {
        public string Name { get; set; }
        public string DeviceID { get; set; }
        public int ErrorCode { get; set; }
    }
}
