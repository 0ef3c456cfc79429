/*
 * Exercises SystemController against the sample WMI repository. It covers storage, memory,
 * battery, backup, update, recovery-media and share readings, settings defaults, the alert rule
 * each reading drives in StaticFields.MainAlerts, files under AppData, and the log lines
 * Program.Main writes around each call. Alert rules are run through TestHost.Start, so they follow
 * the path of a command-line call, and each test rewrites the repository with Set before it reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Business;
using Entity;
using Xunit;

namespace RenvoVel.Tests
{
    public class SystemControllerTests : TestHost
    {
        private readonly SystemController controller = new SystemController();

        [Fact]
        public void StorageDevicesCarryTheirLogicalDisks()
        {
            // Single fails unless exactly one storage device is listed.
            var disk = controller.GetStorageDeviceInfo().Single();

            Assert.Equal("SAMPLE NVMe 512GB", disk.Model);
            // The logical disks are attached to their physical disk, C: before D:.
            Assert.Equal(new[] { "C:", "D:" }, disk.LogicalDisks.Select(l => l.Caption));
            Assert.Equal("40000000000", disk.LogicalDisks[1].FreeSpace);
        }

        [Fact]
        public void MachineReadsAsWmiHoldsIt()
        {
            Assert.Equal(62, controller.GetMemoryInfo().UsedPercentage);
            Assert.Equal(new DateTime(2026, 12, 1, 2, 0, 0), controller.GetBackupInfo().LastBackup);
            Assert.Equal(82, controller.GetBatteryInfo().Single().Health);
            // UpdateBatteryInfo must report the same health as GetBatteryInfo for the same data.
            Assert.Equal(82, controller.UpdateBatteryInfo().Single().Health);
            Assert.Equal(new DateTime(2026, 12, 2), controller.GetSoftwareUpdateInfo().LastUpdate);
            Assert.False(controller.GetRecoveryMediaData().MediaCreated);
            Assert.Equal(new[] { "Projects", "OfficePrinter" }, controller.GetFileAndPrinterInfo().Select(s => s.Name));
            Assert.True(controller.IsThink());
            // IsThink goes by SystemFamily: the sample's value gives true, and "IdeaPad 5" gives
            // false.
            Set("Win32_ComputerSystem", "SystemFamily", "IdeaPad 5");
            Assert.False(controller.IsThink());
        }

        [Fact]
        public void SettingsComeFromShippedDefaults()
        {
            // Nothing is written to app data beforehand, so these values come from the defaults
            // shipped with the program.
            Assert.Equal("http://127.0.0.1:8085/", controller.GetSettingsInformation().SupportServiceUrl);
            Assert.Equal("en-US", controller.GetUserSettingsInfo().Language);
        }

        /// <summary>
        /// Each row gives one value that raises the alert and one that does not. For backup and
        /// update, the numbers are days back from now; for recovery media, they select the folder
        /// media0 or media1.
        /// </summary>
        [Theory]
        [InlineData("GetStorageDeviceInfo", "HDFreeSpace", "Win32_LogicalDisk", "FreeSpace", 20000000000, 30000000000)]
        [InlineData("GetMemoryInfo", "MemoryPerformance", "Win32_OperatingSystem", "FreePhysicalMemory", 1000000, 2400000)]
        [InlineData("GetBatteryInfo", "BatteryPerformance", "Win32_Battery", "FullChargeCapacity", 20000, 30000)]
        [InlineData("GetBackupInfo", "BackupPerformance", "MSFT_WBSummary", "LastSuccessfulBackupTime", 40, 5)]
        [InlineData("GetSoftwareUpdateInfo", "SoftwareUpdatePerformance", "Win32_QuickFixEngineering", "InstalledOn", 40, 5)]
        [InlineData("GetRecoveryMediaData", "RecoveryMediaPerformance", "Win32_Product", "InstallLocation", 0, 1)]
        public void AlertRuleTripsPastThresholdUnlessDisabledOrUnreadable(string method, string key, string className, string property, long trips, long passes)
        {
            // Backup summaries are held in their own namespace; every other class here is in
            // root\CIMV2.
            string ns = className == "MSFT_WBSummary" ? @"root\Microsoft\Windows\Backup" : @"root\CIMV2";
            // Turns a number into the form the property needs: a WMI datetime string for the
            // backup time, an invariant M/d/yyyy date for InstalledOn, a newly created folder path
            // for InstallLocation, and the number itself otherwise.
            Func<long, JsonNode> value = v => property switch
            {
                "LastSuccessfulBackupTime" => DateTime.Now.AddDays(-v).ToString("yyyyMMddHHmmss") + ".000000+000",
                "InstalledOn" => DateTime.Now.AddDays(-v).ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                "InstallLocation" => Directory.CreateDirectory(Path.Combine(Temp, "media" + v)).FullName,
                _ => v
            };
            // Only media1 holds RecoveryMedia.log, so passes=1 reads as media created and trips=0
            // as no media.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Temp, "media1")).FullName, "RecoveryMedia.log"), "created");
            Action call = () => Assert.Equal(0, Start("WMI", "SystemController", method).Code);

            Set(className, property, value(passes), ns);
            call();
            Assert.False(StaticFields.MainAlerts.ContainsKey(key));

            Set(className, property, value(trips), ns);
            call();
            // Alerts are keyed by name, so the entry found must carry that same name.
            Assert.Equal(key, StaticFields.MainAlerts[key].Name);

            // Disabling the alert in AlertsXML must keep the same tripping value from raising it.
            StaticFields.AlertsXML.Find(a => a.Name == key).Enabled = false;
            call();
            Assert.False(StaticFields.MainAlerts.ContainsKey(key));

            // The unreadable-data check starts with AlertsXML reset to null and one call made with
            // the tripping value; removing the class must then leave no alert.
            StaticFields.AlertsXML = null;
            call();
            Repository[ns].AsObject().Remove(className);
            SaveRepository();
            call();
            Assert.False(StaticFields.MainAlerts.ContainsKey(key));
        }

        [Fact]
        public void BatteryListFromThe32BitServiceRaisesTheAlert()
        {
            // A full charge of 10000 against a design capacity of 50000, that is 20 percent, is
            // expected to raise BatteryPerformance.
            string json = "[{\"DesignCapacity\":50000,\"FullChargeCapacity\":10000}]";

            // The method takes the JSON list as Base64 of its UTF-8 bytes.
            controller.RetrieveBatteryValueFromService32Bits(Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));

            Assert.True(StaticFields.MainAlerts.ContainsKey("BatteryPerformance"));
        }

        [Fact]
        public void InitialDataCreatesAppDataAndLeavesOutDisabledAlerts()
        {
            // The first call creates app data, so the user settings read afterwards no longer
            // report a first run.
            var first = controller.GetInitialData();

            Assert.Equal("PF2SAMPLE", first.SerialNumber);
            // With no enterprise file, 13 alerts are listed; disabling BackupPerformance in
            // LargeEnterprise.xml brings the count to 12.
            Assert.Equal(13, first.ListAlertsXML.Count);
            Assert.False(controller.GetUserSettingsInfo().FirstTime);

            File.WriteAllText(AppData("LargeEnterprise.xml"),
                "<LargeEnterpriseInfo><CompanyName>Acme</CompanyName><customFlags>268435457</customFlags>" +
                "<DisabledAlerts><string>BackupPerformance</string></DisabledAlerts></LargeEnterpriseInfo>");
            File.WriteAllText(AppData("LargeEnterprise.fr-FR.xml"), "<LargeEnterpriseInfo><CompanyName>Acme France</CompanyName></LargeEnterpriseInfo>");

            // The customFlags value written above is expected to read back as 1.
            Assert.Equal(1, controller.GetLargeEnterpriseData().customFlags);
            // A file named for the culture is used when it exists; a culture without one falls
            // back to LargeEnterprise.xml.
            Assert.Equal("Acme France", controller.GetLargeEnterpriseData("fr-FR").CompanyName);
            Assert.Equal("Acme", controller.GetLargeEnterpriseData("de-DE").CompanyName);
            var names = controller.GetInitialData().ListAlertsXML.Select(a => a.Name).ToList();
            Assert.Equal(12, names.Count);
            Assert.DoesNotContain("BackupPerformance", names);
        }

        [Fact]
        public void LargeEnterpriseDataIsNullWithoutItsFile()
        {
            Assert.Null(controller.GetLargeEnterpriseData());
        }

        [Fact]
        public void ClickDataIsAppendedAndShowPropertiesOpensTheView()
        {
            // Each call appends one line to ClickData.json, whichever fields the JSON holds.
            controller.SaveClickData("{\"Screen\":\"Home\",\"Control\":\"Scan\"}");
            controller.SaveClickData("{\"Screen\":\"Battery\"}");
            controller.ShowProperties(@"\\SAMPLE\Projects");

            Assert.Equal(2, File.ReadAllLines(AppData("ClickData.json")).Length);
            // Opened polls the opened.log under the state folder for up to five seconds before
            // giving up.
            Assert.True(Opened(@"rundll32.exe shell32.dll,SHObjectProperties \\SAMPLE\Projects"));
        }

        [Fact]
        public void CallsThroughTheStartAreLoggedWithTheirExceptions()
        {
            Assert.Equal(0, Start("WMI", "SystemController", "GetMemoryInfo").Code);
            // "not json" makes SaveClickData throw, which Main turns into exit code 1 and an ERROR
            // line naming the exception type in LORRILIA.log.
            var bad = Start("WMI", "SystemController", "SaveClickData", "not json");

            Assert.Equal(1, bad.Code);
            string log = File.ReadAllText(AppData("LORRILIA.log"));
            Assert.Contains("Entering SystemController.GetMemoryInfo", log);
            Assert.Contains("Leaving SystemController.GetMemoryInfo", log);
            Assert.Contains("ERROR JsonReaderException", log);
        }
    }
}
