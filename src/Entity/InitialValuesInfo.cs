using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// The machine facts the front end starts with, and the alert definitions.
    /// </summary>
    public class InitialValuesInfo
    {
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string MachineTypeExtension { get; set; }
        public string SerialNumber { get; set; }
        public string OperatingSystem { get; set; }
        public List<Alert> ListAlertsXML { get; set; }
    }
}
