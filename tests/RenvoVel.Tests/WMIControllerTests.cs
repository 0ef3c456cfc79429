/*
 * Calls WMIController's public static methods, most of them by name through reflection, and checks
 * the rows they return. It also checks the tasks, services and logman sets they leave under the
 * state folder, the programs they open, and the ERRO rows they return instead of throwing. First
 * expects a list of string dictionaries and takes one key from the first row. Tests that change
 * the repository save it before the next call, because the controller reads the saved file.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Task = TaskSchdlr.Task;

namespace RenvoVel.Tests
{
    public class WMIControllerTests : TestHost
    {
        /// <summary>
        /// Invokes the public static method with the given arguments and casts its result; any
        /// other return type, or an empty list, fails the test at this point.
        /// </summary>
        private static string First(string method, string key, params object[] args)
        {
            var rows = (System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>)typeof(WMIController).GetMethod(method).Invoke(null, args);
            return rows[0][key];
        }

        [Theory]
        [InlineData("GetSystemInfoAntivirus", "DisplayName", "Windows Defender")]
        [InlineData("GetAntivirusesData", "DisplayName", "Windows Defender")]
        [InlineData("GetSystemInfoFirewall", "DisplayName", "Sample Firewall")]
        [InlineData("GetSystemInfoCdRomDrive", "Drive", "E:")]
        [InlineData("GetSystemInfoMonitor", "Manufacturer", "(Standard monitor types)")]
        [InlineData("GetSystemInfoHardDrive", "Size", "476.94")]
        [InlineData("GetSystemInfoInstalledPrograms", "DisplayName", "Recovery Media Creator")]
        [InlineData("GetSystemInfoKeyboard", "Description", "Standard PS/2 Keyboard")]
        [InlineData("GetSystemInfoInputDevices", "Description", "Standard PS/2 Keyboard")]
        [InlineData("GetSystemInfoInputDevices32", "Description", "Standard PS/2 Keyboard")]
        [InlineData("GetSystemInfoMemory", "BankLabel", "BANK 0")]
        [InlineData("GetSystemInfoMotherboard", "Caption", "Base Board")]
        [InlineData("GetSystemInfoMouse", "Description", "HID-compliant mouse")]
        [InlineData("GetSystemInfoNetworkCard", "MACAddress", "A4:C3:F0:00:00:01")]
        [InlineData("GetSystemInfoProcessors", "NumberOfCores", "4")]
        [InlineData("GetSystemInfoSoundCard", "Manufacturer", "Realtek")]
        [InlineData("GetSystemInfoStartupPrograms", "Caption", "OneDrive")]
        [InlineData("GetSystemInfoVideoCard", "Description", "Intel(R) Iris(R) Xe Graphics")]
        [InlineData("GetSystemInfoWebBrowsers", "Name", "Google Chrome")]
        [InlineData("GetSystemInfoPrinters", "Caption", "OfficePrinter")]
        [InlineData("GetSystemInfoFingerPrint", "DeviceID", @"USB\VID_06CB&PID_00BD\5A1B2C3D4E5F")]
        [InlineData("GetSystemInfoBattery", "Health", "82")]
        [InlineData("GetSystemInfoOperatingSystem", "BuildNumber", "22631")]
        [InlineData("Win32_BIOS", "SerialNumber", "PF2SAMPLE")]
        [InlineData("GetPhysicalMemories", "Capacity", "8589934592")]
        [InlineData("GetPhysicalMemoryArrays", "MemoryDevices", "2")]
        [InlineData("GetCPUs", "MaxClockSpeed", "2419")]
        [InlineData("GetTotalUsedSpace", "UsedSpace", "321.31")]
        [InlineData("GetLogicalMoreFreeSpace", "DriveLetter", "C:")]
        [InlineData("GetDeviceManager", "PNPClass", "Biometric")]
        [InlineData("IsConnectedToInternet", "Connected", "True")]
        [InlineData("InitValues", "MachineTypeExtension", "ThinkPad")]
        [InlineData("GetRnRInformation", "rnrApp", "")]
        [InlineData("GetTVSUInformation", "Path", "tvsu.exe")]
        [InlineData("GetBatteryData", "Health", "82")]
        public void InformationComesFromWmi(string method, string key, string expected)
        {
            // The first row must hold the sample's value for one field, which checks both the
            // class that was read and any formatting, such as the disk size in two decimals.
            Assert.Equal(expected, First(method, key));
            // GetRecoveryMediaPath returns the install folder with a trailing backslash.
            Assert.Equal(@"C:\Program Files\Recovery Media Creator\", WMIController.GetRecoveryMediaPath());
        }

        [Fact]
        public void IdeaPadBatteryIsReadInProcessAndMissingClassGivesErroOnEitherPath()
        {
            // For an IdeaPad family, a full charge capacity of 52000 gives a health of 100.
            Set("Win32_ComputerSystem", "SystemFamily", "IdeaPad 5");
            Set("Win32_Battery", "FullChargeCapacity", 52000);
            Assert.Equal("100", First("GetBatteryData", "Health"));

            Repository["root\\CIMV2"].AsObject().Remove("Win32_Processor");
            SaveRepository();
            // With Win32_Processor gone, GetCPUs lets the ManagementException through, while
            // GetSystemInfoProcessors returns it as an ERRO row starting "Invalid class".
            Assert.Throws<System.Management.ManagementException>(() => WMIController.GetCPUs());
            Assert.StartsWith("Invalid class", First("GetSystemInfoProcessors", "ERRO"));

            // Back on a ThinkPad family but with no battery class, GetBatteryData returns an ERRO
            // row about a null value instead of throwing.
            Set("Win32_ComputerSystem", "SystemFamily", "ThinkPad T14 Gen 2");
            Repository["root\\CIMV2"].AsObject().Remove("Win32_Battery");
            SaveRepository();
            Assert.StartsWith("Value cannot be null", First("GetBatteryData", "ERRO"));
        }

        [Fact]
        public void SharesAreListedOpenedAndRemoved()
        {
            Assert.Equal("OfficePrinter", First("GetPrintersShared", "Name"));
            Assert.Equal("Projects", First("GetFoldersShared", "Name"));
            Assert.Equal("true", First("PropertiesPrint", "PropertiesPrint", "OfficePrinter"));
            Assert.Equal("true", First("ShowProperties", "ShowProperties", @"C:\Projects"));
            // RemoveShared returns "0" on success; afterwards the folder list is empty, and a
            // second removal gives an ERRO row starting "Not found".
            Assert.Equal("0", First("RemoveShared", "RemoveShare", "Projects"));

            Assert.Empty(WMIController.GetFoldersShared());
            Assert.Equal("Not found", First("RemoveShared", "ERRO", "Projects").Split(" - ")[0]);
            // The printer's properties are opened by its share path under this machine's name.
            Assert.True(Opened(@"printui.dll,PrintUIEntry /p /n \\" + Environment.MachineName + @"\OfficePrinter"));
            Assert.True(Opened(@"SHObjectProperties C:\Projects"));
        }

        [Fact]
        public void SchedulesAreMadeRescheduledAndRemoved()
        {
            // No hardware-scan task exists yet, so the check reports "0" until
            // CreateFirstHWSchedule has run.
            Assert.Equal("0", First("CheckHWScheduleEnabled", "Result"));
            WMIController.CreateFirstHWSchedule();
            WMIController.CreateFirstTVSUSchedule();
            Assert.Equal("1", First("CheckHWScheduleEnabled", "Result"));
            Assert.Equal("tvsu.exe", Task.GetTaskInformation(Task.PATH_FOLDER, "TVSUSoftwareUpdate")["Task To Run"]);

            // Frequency "3" makes the update task monthly; "4" is outside the accepted values and
            // throws "Enum Out of Range".
            WMIController.CreateTVSUSchedule("3", "2026-12-20T09:00:00");
            WMIController.HWScanReschedule("2026-01-05T10:00:00", "1");
            Assert.Equal("MONTHLY", Task.GetTaskInformation(Task.PATH_FOLDER, "TVSUSoftwareUpdate")["Schedule Type"]);
            var scan = Task.GetTaskInformation(Task.PATH_FOLDER, "LORRILIAHardwareScan");
            // The rescheduled daily scan at ten o'clock starts today if that time is still ahead,
            // and tomorrow otherwise, whatever date the argument carries.
            Assert.Equal(DateTime.Now.TimeOfDay < new TimeSpan(10, 0, 0) ? DateTime.Today : DateTime.Today.AddDays(1), DateTime.Parse(scan["Start Date"], System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("DAILY", scan["Schedule Type"]);
            Assert.Equal("Enum Out of Range", Assert.Throws<Exception>(() => WMIController.CreateTVSUSchedule("4", "2026-12-20T09:00:00")).Message);

            // Removal reports "True" for a task that exists and "False" for one already removed.
            Assert.Equal("True", First("RemoveTVSUTask", "RemoveTask"));
            Assert.Equal("True", First("RemoveHardwareScanTask", "RemoveTask"));
            Assert.Equal("False", First("RemoveTask", "RemoveTask", "LORRILIAHardwareScan", Task.PATH_FOLDER));
        }

        [Fact]
        public void StatusIsSetAndMadeAnew()
        {
            // TestStatus sets warrantyScreen to Critical; CreateSimpleTapXML rebuilds the status
            // with Normal values and returns no rows.
            WMIController.CreateEmptyXMLStatus();
            WMIController.TestStatus();
            Assert.Equal("Critical", new Business.StatusBusiness().GetStatusValue("warrantyScreen").Status);

            Assert.Empty(WMIController.CreateSimpleTapXML());
            Assert.Equal("Normal", new Business.StatusBusiness().GetStatusValue("warrantyScreen").Status);

            // A directory standing where Status.xml should be makes the rebuild fail, and the
            // failure comes back as a single ERRO row.
            File.Delete(AppData("Status.xml"));
            Directory.CreateDirectory(AppData("Status.xml"));
            Assert.True(WMIController.CreateSimpleTapXML().Single().ContainsKey("ERRO"));
        }

        [Fact]
        public void HistoryReadersFindTheirEntriesByDayAndMonth()
        {
            // The first forced read records a baseline, so the removals below show up as today's
            // changes in the second read.
            WMIController.GetConfHistoryForcedData();
            Instances("Win32_PnPEntity").RemoveAt(2);
            Instances("Win32_Service").RemoveAt(0);
            Instances("Win32_StartupCommand").Clear();
            Instances("Win32_Product").RemoveAt(0);
            SaveRepository();
            WMIController.GetConfHistoryForcedData();
            // Day, month and year are passed as the by-day and by-month readers take them, without
            // leading zeros.
            string[] today = { DateTime.Today.Day.ToString(), DateTime.Today.Month.ToString(), DateTime.Today.Year.ToString() };

            Assert.Equal("Integrated Camera", First("GetProgramHardwareChangeDataByDay", "Name", today[0], today[1], today[2]));
            Assert.Equal("Removed", First("GetProgramHardwareChangeDataByMonth", "Change", today[1], today[2]));
            Assert.Equal("DHCP Client", First("GetProgramInitServiceDataByDay", "Name", today[0], today[1], today[2]));
            Assert.Equal("DHCP Client", First("GetProgramInitServiceDataByMonth", "Name", today[1], today[2]));
            Assert.Equal("OneDrive", First("GetProgramStartupDataByDay", "Name", today[0], today[1], today[2]));
            Assert.Equal("OneDrive", First("GetProgramStartupDataByMonth", "Name", today[1], today[2]));
            Assert.Equal("Recovery Media Creator 1.0.0", First("GetSoftwareChangesData", "Name"));
            Assert.Equal("Recovery Media Creator 1.0.0", First("GetProgramSoftwareChangeDataByDay", "Name", today[0], today[1], today[2]));
            Assert.Equal("Recovery Media Creator 1.0.0", First("GetProgramSoftwareChangeDataByMonth", "Name", today[1], today[2]));
            // Restore points and critical events are queried for a fixed day in the sample data
            // rather than for today.
            Assert.Equal("Installed Sample Office Suite", First("GetRestorePointDataByDay", "Name", "3", "12", "2026"));
            Assert.Equal("0", First("GetRestorePointDataByMonth", "Change", "12", "2026"));
            // The last argument narrows the critical events: "1" finds seven on that day and "2"
            // finds none.
            Assert.Equal("7", First("GetCriticalEventsDataByDay", "Change", "5", "12", "2026", "1"));
            Assert.Empty(WMIController.GetCriticalEventsDataByDay("5", "12", "2026", "2"));
            Assert.Equal("7", First("GetCriticalEventsDataByMonth", "Change", "12", "2026"));
            // In the monthly history, day 5 carries one critical event.
            Assert.Equal("1", WMIController.GetConfHistoryData("12", "2026").Single(d => d["Day"] == "5")["CriticalEvent"]);
        }

        [Fact]
        public void ActionsOpenTheirWindowsProgramsAndAlerts()
        {
            // The windows file lists two window titles, one per line; FocusWindow succeeds only
            // for a title listed in it.
            File.WriteAllText(Path.Combine(Temp, "windows"), "Untitled - Notepad\nLorrilia\n");
            Func<string, string> focus = window =>
            {
                // user32 reads its window list with getenv, so it runs in a process of its own.
                var start = new System.Diagnostics.ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "LorriliaService32"), "WMI WMIController FocusWindow " + window) { RedirectStandardOutput = true };
                // The variable is set only for the child process, so the test process's
                // environment is left untouched.
                start.Environment["LORRILIA_WINDOWS"] = Path.Combine(Temp, "windows");
                return System.Diagnostics.Process.Start(start).StandardOutput.ReadToEnd().Trim();
            };
            Assert.Equal("Result:True", focus("Lorrilia"));
            Assert.Equal("Result:False", focus("Calculator"));

            // Each of these returns a single row holding "true" after starting its program.
            Assert.Equal("true", First("RunDeviceManeger", "RunDeviceManeger"));
            Assert.Equal("true", First("ShowTM", "ShowTM"));
            Assert.Equal("true", First("CreateAlertMemory", "CreateAlertMemory"));
            Assert.Equal("true", First("RunOKR", "RunOKR"));
            WMIController.RunRnr();
            WMIController.OpenFolder(Temp);
            // With no explorer.exe on PATH, OpenFolder falls back to "cmd.exe /c explorer.exe <folder>".
            string path = Environment.GetEnvironmentVariable("PATH"), bin = Directory.CreateDirectory(Path.Combine(Temp, "bin")).FullName;
            // The cmd.exe script restores the saved PATH and then runs cmd.exe from it, so
            // OpenFolder sees a PATH that has cmd.exe but no explorer.exe.
            File.WriteAllText(Path.Combine(bin, "cmd.exe"), "#!/bin/sh\nPATH=" + path + " exec cmd.exe \"$@\"\n");
            File.SetUnixFileMode(Path.Combine(bin, "cmd.exe"), UnixFileMode.UserRead | UnixFileMode.UserExecute);
            Environment.SetEnvironmentVariable("PATH", bin);
            WMIController.OpenFolder("/fallback");
            // PATH is restored right away so that later calls find their programs again.
            Environment.SetEnvironmentVariable("PATH", path);
            // ExecuteCMD splits its argument on ":::" into a program and its arguments.
            WMIController.ExecuteCMD("cmd.exe:::/c:::explorer.exe:::/srv");
            WMIController.KillWindiagProcesses();

            // Each expected command line is polled for in turn.
            foreach (string opened in new[] { "mmc.exe devmgmt.msc", "taskmgr.exe", "okr.exe", "rnr_simple.exe", "explorer.exe " + Temp, "explorer.exe /srv", "explorer.exe /fallback" })
                Assert.True(Opened(opened), opened);
            // CreateAlertMemory leaves the "LORRILIA Memory" logman set running.
            Assert.Contains("Status: Running", File.ReadAllText(Path.Combine(Temp, "state", "logman", "LORRILIA Memory")));

            // Pointing STUBS_STATE at a plain file makes logman fail, and that failure comes back
            // as an ERRO row.
            Environment.SetEnvironmentVariable("STUBS_STATE", Path.Combine(Temp, "windows"));
            Assert.StartsWith("logman.exe: ", First("CreateAlertMemory", "ERRO"));
        }

        [Fact]
        public void InitializeInstallsWhatFinalizeRemoves()
        {
            // Initialize removes the app-data folder, so the folder is created first to show that
            // it gets removed.
            Directory.CreateDirectory(AppData(""));
            WMIController.Initialize();

            string state = Path.Combine(Temp, "state");
            Assert.False(Directory.Exists(AppData("")));
            // Initialize registers three tasks in the LORRILIA folder, starts LORRILIAWinService
            // and creates the logman set; the 72-hour task runs CreateFirstHWSchedule through the
            // command line.
            Assert.Equal(new[] { "LORRILIA3RebootsCount", "LORRILIA72Hours", "LORRILIAFirstHardwareScan" }, Directory.GetFiles(Path.Combine(state, "tasks", "LORRILIA")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Contains("WMI WMIController CreateFirstHWSchedule", File.ReadAllText(Path.Combine(state, "tasks", "LORRILIA", "LORRILIA72Hours")));
            Assert.Contains("STATE: RUNNING", File.ReadAllText(Path.Combine(state, "services", "LORRILIAWinService")));
            Assert.True(File.Exists(Path.Combine(state, "logman", "LORRILIA Memory")));

            // Finalize removes the task folder, the service and the logman set.
            WMIController.Finalize();
            Assert.False(Directory.Exists(Path.Combine(state, "tasks", "LORRILIA")));
            Assert.False(File.Exists(Path.Combine(state, "services", "LORRILIAWinService")));
            Assert.False(File.Exists(Path.Combine(state, "logman", "LORRILIA Memory")));
        }
    }
}
