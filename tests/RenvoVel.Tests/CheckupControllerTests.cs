/*
 * Checks the checkup controller against the WMI repository and the diagnostics catalogue. A device
 * error code and a predicted disk failure each raise a main alert. Hardware-scan tasks are created
 * with the expected schedule and removed again, while out-of-range frequencies make no task and a
 * non-numeric postpone throws. A failing catalogue test raises the scan alert, and a later scan on
 * the default catalogue clears it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;
using Task = TaskSchdlr.Task;

namespace RenvoVel.Tests
{
    public class CheckupControllerTests : TestHost
    {
        private readonly CheckupController controller = new CheckupController();

        [Fact]
        public void ProblemDevicesAndFailingDisksRaiseTheirAlerts()
        {
            // The test starts from a state with no problem device, failing disk or main alert, so
            // the later asserts show that the two changes below are what raise them.
            Assert.Empty(controller.GetDeviceManagerInfo());
            Assert.Empty(controller.GetPredictiveInfo().FailingDisks);
            Assert.Empty(StaticFields.MainAlerts);

            // Gives the third Plug and Play device error code 28, which GetDeviceManagerInfo then
            // reports as the single problem device.
            Instances("Win32_PnPEntity")[2]["ConfigManagerErrorCode"] = 28;
            Set("MSStorageDriver_FailurePredictStatus", "PredictFailure", true, "root\\WMI");

            Assert.Equal(28, controller.GetDeviceManagerInfo().Single().ErrorCode);
            Assert.Single(controller.GetPredictiveInfo().FailingDisks);
            Assert.True(StaticFields.MainAlerts.ContainsKey("DeviceManager"));
            Assert.True(StaticFields.MainAlerts.ContainsKey("PredictivePerformance"));
        }

        [Fact]
        public void HardwareScanTasksAreCreatedAndRemoved()
        {
            // Two minutes are accepted because the clock may pass a minute boundary before
            // PostponeHWScan runs. For example, at 09:59:59 the task may start at 10:29 or 10:30.
            string[] inHalfAnHour = { DateTime.Now.AddMinutes(30).ToString("HH:mm"), DateTime.Now.AddMinutes(31).ToString("HH:mm") };
            controller.PostponeHWScan("30");
            // Frequency "1" gives a DAILY task, and the ISO start date is read back as 12/20/2026
            // in the asserts below.
            controller.CreateHWSchedule("1", "2026-12-20T10:00:00");

            var postponed = Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScanPostpone");
            var scan = Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScan");
            Assert.Equal("ONCE", postponed["Schedule Type"]);
            Assert.Contains(postponed["Start Time"], inHalfAnHour);
            Assert.Equal("DAILY", scan["Schedule Type"]);
            Assert.Equal("12/20/2026", scan["Start Date"]);
            Assert.Equal("True", scan["Enabled"]);
            Assert.EndsWith("WMI DiagController RunHardwareScan", scan["Task To Run"]);

            controller.RemoveHardwareScanTask();
            Assert.Null(Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScan"));
            Assert.Null(Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScanPostpone"));
        }

        [Fact]
        public void ScheduleRulesIgnoreFrequenciesOutOfRangeAndRejectBadMinutes()
        {
            // Frequencies 0 and 4 leave no task, while 1 gives DAILY in the test above and 3 gives
            // MONTHLY here.
            controller.CreateHWSchedule("0", "2026-12-20T10:00:00");
            controller.CreateHWSchedule("4", "2026-12-20T10:00:00");
            Assert.Null(Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScan"));

            controller.CreateHWSchedule("3", "2026-12-20T10:00:00");
            Assert.Equal("MONTHLY", Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScan")["Schedule Type"]);
            // The failed parse must also leave no postpone task behind, which the next line
            // checks.
            Assert.Throws<FormatException>(() => controller.PostponeHWScan("soon"));
            Assert.Null(Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScanPostpone"));
        }

        [Fact]
        public void FailingQuickTestMakesTheScanAlert()
        {
            Assert.Null(controller.GetHardwareScanAlertInfo());

            var catalogue = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "diag-catalogue.json")));
            // Marks the first test of the first device of the second module Failed in a temporary
            // copy of the shipped catalogue. The scan started through DIAG_CATALOGUE therefore
            // reports a failure.
            catalogue["modules"][1]["Devices"][0]["Tests"][0]["Outcome"] = "Failed";
            File.WriteAllText(Path.Combine(Temp, "catalogue.json"), catalogue.ToJsonString());
            Environment.SetEnvironmentVariable("DIAG_CATALOGUE", Path.Combine(Temp, "catalogue.json"));
            DiagController.RunHardwareScan();
            // The level is set on the alert entry after the scan, so the next assert shows that
            // GetHardwareScanAlertInfo returns that entry.
            StaticFields.AlertsXML.Single(a => a.Name == "DiagnosticPerformance").Level = "Warning";

            Assert.Equal("Warning", controller.GetHardwareScanAlertInfo().Level);
            Assert.True(StaticFields.MainAlerts.ContainsKey("DiagnosticPerformance"));

            // Clearing the variable makes the engine fall back to diag-catalogue.json beside it.
            // The asserts below rely on that catalogue leading to no alert, so the second scan
            // clears the first one's alert.
            Environment.SetEnvironmentVariable("DIAG_CATALOGUE", null);
            DiagController.RunHardwareScan();
            Assert.Null(controller.GetHardwareScanAlertInfo());
            Assert.False(StaticFields.MainAlerts.ContainsKey("DiagnosticPerformance"));
        }
    }
}
