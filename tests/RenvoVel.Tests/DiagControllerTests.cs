/*
 * Checks DiagController against its catalogue: the module, device and test listings, the results
 * recorded by runs, the engine's return codes, and stopping an engine process started through
 * CheckupController. Each test inherits TestHost's fresh temp folder and environment, so a
 * catalogue set through DIAG_CATALOGUE lasts only for that test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace RenvoVel.Tests
{
    public class DiagControllerTests : TestHost
    {
        private readonly DiagController controller = new DiagController();

        [Fact]
        public void CatalogueListsModulesDevicesAndTests()
        {
            Assert.Equal(new[] { "memory", "storage" }, DiagController.GetModules().Select(m => m["Token"]));
            Assert.Equal("SAMPLE NVMe 512GB", DiagController.GetDevices("storage").Single()["Name"]);
            Assert.Equal(new[] { "memory.dimm0.quick", "memory.dimm0.advanced" }, DiagController.GetTests("memory").Select(t => t["Token"]));
            Assert.Equal(4, DiagController.GetAllTests().Count);
            Assert.Equal(2, DiagController.GetAllDevices().Count);
        }

        [Fact]
        public void RunsRecordTheirResultsAndReturnTheEngineCode()
        {
            controller.RunDiag("storage.disk0.smart");
            var smart = controller.GetDiagInfo()[1].Devices[0].Tests[0];
            Assert.Equal("Passed", smart.Result);

            // A memory-only run must leave the date of the earlier storage result as it was.
            Assert.Equal(0, controller.RunDiagAfterConnected("memory"));
            Assert.Equal(smart.Date, controller.GetDiagInfo()[1].Devices[0].Tests[0].Date);
            // The expected codes are 0 for "memory", 1 once storage.disk0 joins the list, and 2
            // for an empty or unknown token.
            Assert.Equal(1, controller.RunDiagAfterConnected("memory,storage.disk0"));
            Assert.Equal(2, controller.RunDiagAfterConnected(""));
            Assert.Equal(2, controller.RunDiagAfterConnected("nope"));
        }

        [Fact]
        public void StartedRunCanBeStoppedOnce()
        {
            // Copies the shipped catalogue with each Duration of 100 raised to 60000, so the
            // started run is still going when StopDiag is called.
            File.WriteAllText(Path.Combine(Temp, "catalogue.json"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "diag-catalogue.json")).Replace("\"Duration\": 100", "\"Duration\": 60000"));
            Environment.SetEnvironmentVariable("DIAG_CATALOGUE", Path.Combine(Temp, "catalogue.json"));

            // StartDiag returns the engine's process id, which lets the test wait for that process
            // to exit.
            Process engine = Process.GetProcessById(new CheckupController().StartDiag("storage"));
            DiagController.StopDiag();

            Assert.True(engine.WaitForExit(5000));
            // Once the run has stopped, a second StopDiag throws InvalidOperationException, while
            // TryStopDiag on the next line returns without throwing.
            Assert.Throws<InvalidOperationException>(() => DiagController.StopDiag());
            DiagController.TryStopDiag();
            controller.ReleaseDiagResources();
        }
    }
}
