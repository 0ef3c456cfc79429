namespace Entity
{
    /// <summary>
    /// A network connection that is up (Win32_NetworkAdapterConfiguration.IPEnabled).
    /// </summary>
    public class InternetConnection
    {
        public string Description { get; set; }
        public string MACAddress { get; set; }
        public string IPAddress { get; set; }
        public string DefaultIPGateway { get; set; }
    }
}
