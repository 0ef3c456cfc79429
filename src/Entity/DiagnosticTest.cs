using System;

namespace Entity
{
    /// <summary>
    /// A test of the diagnostics engine; the Quick tests make the hardware scan. Result and Date
    /// are those of its last run, if it has run.
    /// </summary>
    public class DiagnosticTest
    {
        public string Token { get; set; }
        public string Name { get; set; }
        public string Device { get; set; }
        public bool Quick { get; set; }
        public string Result { get; set; }
        public DateTime? Date { get; set; }
    }
}
