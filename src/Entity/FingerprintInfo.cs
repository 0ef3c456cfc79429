namespace Entity
{
    /// <summary>
    /// The fingerprint reader (the Biometric class of Win32_PnPEntity), or that there is none.
    /// </summary>
    public class FingerprintInfo
    {
        public bool Present { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        public string DeviceID { get; set; }
    }
}
