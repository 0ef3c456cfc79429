using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// A module of the diagnostics engine's catalogue (memory, storage, ...) with its devices.
    /// </summary>
    public class DiagnosticModule
    {
        public string Token { get; set; }
        public string Name { get; set; }
        public List<DiagnosticDevice> Devices { get; set; } = new List<DiagnosticDevice>();
    }
}
