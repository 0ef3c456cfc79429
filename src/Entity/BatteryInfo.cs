namespace Entity
{
    /// <summary>
    /// A battery (Win32_Battery); capacities in milliwatt-hours.
    /// </summary>
    public class BatteryInfo
    {
        public string DeviceID { get; set; }
        public string Name { get; set; }
        public int EstimatedChargeRemaining { get; set; }
        public long DesignCapacity { get; set; }
        public long FullChargeCapacity { get; set; }

        /// <summary>Full charge capacity against design capacity, in percent.</summary>
        public int Health
        {
            get { return DesignCapacity == 0 ? 0 : (int)(FullChargeCapacity * 100 / DesignCapacity); }
        }
    }
}
