using System;

namespace Entity
{
    /// <summary>
    /// The warranty of this machine, as the support web service gives it.
    /// </summary>
    public class WarrantyInfo
    {
        public string SerialNumber { get; set; }
        public string MachineType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Description { get; set; }
    }
}
