using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The diagnostics engine's catalogue and runs. A selection is a comma-separated list of the
    /// catalogue's module, device or test tokens; the hardware scan runs every Quick test.
    /// </summary>
    public class DiagBusiness : Business<List<DiagnosticModule>, IDiagData>
    {
        private const string ENGINE_PROCESS = "LORRILIAServiceDiag";

        public List<DiagnosticModule> GetModules()
        {
            return GetInformation();
        }

        public List<DiagnosticDevice> GetAllDevices()
        {
            return GetInformation().SelectMany(m => m.Devices).ToList();
        }

        public List<DiagnosticDevice> GetDevices(string module)
        {
            return GetAllDevices().Where(d => d.Module == module).ToList();
        }

        public List<DiagnosticTest> GetAllTests()
        {
            return GetAllDevices().SelectMany(d => d.Tests).ToList();
        }

        public List<DiagnosticTest> GetTests(string moduleToken)
        {
            return GetDevices(moduleToken).SelectMany(d => d.Tests).ToList();
        }

        /// <summary>Starts a run without waiting for it; returns the engine's process id.</summary>
        public int StartDiag(string selectedModuleTokens)
        {
            using (Process engine = Data.Run(false, selectedModuleTokens))
                return engine.Id;
        }

        public void RunDiag(string selectedModuleTokens)
        {
            RunDiagAfterConnected(selectedModuleTokens);
        }

        /// <summary>
        /// Connects to the engine (it must give its catalogue), runs the selection and waits:
        /// 0 when every test passed, 1 when one failed, 2 when the selection holds no test.
        /// </summary>
        public int RunDiagAfterConnected(string selectedModuleTokens)
        {
            Data.Read();
            using (Process engine = Data.Run(false, selectedModuleTokens))
            {
                engine.WaitForExit();
                return engine.ExitCode;
            }
        }

        public void RunHardwareScan()
        {
            using (Process engine = Data.Run(true, string.Join(",", GetAllTests().Where(t => t.Quick).Select(t => t.Token))))
                engine.WaitForExit();
        }

        /// <summary>Ends the run in progress; there must be one.</summary>
        public void StopDiag()
        {
            Process[] engines = Process.GetProcessesByName(ENGINE_PROCESS);
            if (engines.Length == 0)
                throw new InvalidOperationException("No diagnostic run to stop");
            ReleaseDiagResources();
        }

        /// <summary>Ends every engine process that is left.</summary>
        public void ReleaseDiagResources()
        {
            foreach (Process engine in Process.GetProcessesByName(ENGINE_PROCESS))
                engine.Kill();
        }

        /// <summary>
        /// The alert of the last hardware scan: the DiagnosticPerformance definition when a test
        /// failed, else null. Without a scan there is nothing to tell, and IsValid is false.
        /// </summary>
        public Alert GetAlert()
        {
            List<DiagnosticTest> results = Data.Results(true);
            valid = results.Count > 0;
            return results.Any(r => r.Result != "Passed") ? RenvoVel.StaticFields.AlertsXML.Find(a => a.Name == "DiagnosticPerformance") : null;
        }

        /// <summary>DiagnosticPerformance: the last hardware scan had a failing test.</summary>
        public Alert GetHWScanMainAlert(List<Alert> alerts, Alert scanAlert)
        {
            return MainAlert(alerts, "DiagnosticPerformance", threshold => scanAlert != null);
        }
    }
}
