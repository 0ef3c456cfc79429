using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// A device of a diagnostic module, with the tests the engine can run on it.
    /// </summary>
    public class DiagnosticDevice
    {
        public string Token { get; set; }
        public string Name { get; set; }
        public string Module { get; set; }
        public List<DiagnosticTest> Tests { get; set; } = new List<DiagnosticTest>();
    }
}
