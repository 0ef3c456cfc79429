using System;

namespace Entity
{
    /// <summary>
    /// An entry of the configuration history: a hardware, software, start-up program or automatic
    /// service that was Added or Removed between two snapshots, a restore point (Change is its
    /// type), or a critical event (Change is its event code).
    /// </summary>
    public class ConfigurationChangeInfo
    {
        public DateTime Date { get; set; }
        public string Category { get; set; }
        public string Name { get; set; }
        public string Change { get; set; }
    }
}
