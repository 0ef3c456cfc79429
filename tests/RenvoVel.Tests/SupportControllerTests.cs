/*
 * Drives SupportController against a SupportService on a free loopback port, which serves records
 * from support-records.json. It checks warranty and registration caching, the alerts these raise,
 * and the configuration-history summary. The constructor writes Settings.xml pointing at that port
 * before any call is made. Serve rewrites the records file and restarts the service after each
 * change to records, and Dispose shuts the service down before TestHost deletes the temp folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using Stubs;
using Xunit;

namespace RenvoVel.Tests
{
    public class SupportControllerTests : TestHost
    {
        private readonly SupportController controller = new SupportController();
        private readonly JsonNode records = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "support-records.json")));
        private SupportService service;
        private string url;

        public SupportControllerTests()
        {
            // Binding port 0 lets the system pick a free port; the listener is stopped at once so
            // that SupportService can bind the same port in Serve.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            Directory.CreateDirectory(Path.GetDirectoryName(AppData("Settings.xml")));
            File.WriteAllText(AppData("Settings.xml"), "<SettingsInfo><SupportServiceUrl>" + url + "</SupportServiceUrl></SettingsInfo>");
        }

        private void Serve()
        {
            // The previous service is disposed first so that the new one can take the same url.
            service?.Dispose();
            File.WriteAllText(Path.Combine(Temp, "records.json"), records.ToJsonString());
            service = new SupportService(url, Path.Combine(Temp, "records.json"));
        }

        [Fact]
        public void WarrantyIsCachedUntilRefreshedAndRaisesItsAlertNearItsEnd()
        {
            Serve();
            Assert.Equal(new DateTime(2027, 3, 1), controller.GetWarrantyInfo("False").EndDate);
            Assert.False(StaticFields.MainAlerts.ContainsKey("WarrantyPerformance"));

            records["PF2SAMPLE"]["warranty"]["EndDate"] = DateTime.Today.AddDays(10).ToString("yyyy-MM-dd");
            Serve();
            // With "False", the call returns the cached warranty even though the service now
            // serves a date ten days ahead; "True" fetches the warranty again, and that near end
            // date raises WarrantyPerformance.
            Assert.Equal(new DateTime(2027, 3, 1), controller.GetWarrantyInfo("False").EndDate);
            Assert.Equal(DateTime.Today.AddDays(10), controller.GetWarrantyInfo("True").EndDate);
            Assert.True(StaticFields.MainAlerts.ContainsKey("WarrantyPerformance"));

            // An unreadable Warranty.xml makes the unforced call return null and clear the alert.
            File.WriteAllText(AppData("Warranty.xml"), "not xml");
            Assert.Null(controller.GetWarrantyInfo("False"));
            Assert.False(StaticFields.MainAlerts.ContainsKey("WarrantyPerformance"));

            service.Dispose();
            // Once the service is gone, a forced call lets the HttpRequestException from the
            // request through.
            Assert.Throws<HttpRequestException>(() => controller.GetWarrantyInfo("True"));
        }

        [Fact]
        public void RegistrationIsAskedAgainOnlyWhenForced()
        {
            Serve();
            Assert.True(controller.GetProductRegistrationInfo().Registered);

            records.AsObject().Remove("PF2SAMPLE");
            Serve();
            // After the record is removed, the plain call still reports the product as registered
            // from its earlier answer; only the forced call asks again, and it raises the alert.
            Assert.True(controller.GetProductRegistrationInfo().Registered);
            Assert.False(StaticFields.MainAlerts.ContainsKey("ProductRegistrationPerformance"));
            Assert.False(controller.GetProductRegistrationInfoForced().Registered);
            Assert.True(StaticFields.MainAlerts.ContainsKey("ProductRegistrationPerformance"));
        }

        [Fact]
        public void HistoryCountsWhatDiffersFromTheLastSnapshot()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(AppData("x")));
            // The counts asserted below are how the current repository differs from this single
            // stored snapshot, which lists the camera twice and an old mouse.
            File.WriteAllText(AppData("ConfigurationHistory.xml"),
                "<ArrayOfConfigurationSnapshotInfo><ConfigurationSnapshotInfo><Date>2026-01-01T10:00:00</Date>" +
                "<Hardware><string>Integrated Camera</string><string>Integrated Camera</string><string>Old Mouse</string></Hardware>" +
                "<Service><string>DHCP Client</string></Service></ConfigurationSnapshotInfo></ArrayOfConfigurationSnapshotInfo>");

            var summary = controller.GetConfigurationHistoryInfo();

            Assert.Equal(4, summary.HardwareChanges);
            Assert.Equal(7, summary.SoftwareChanges);
            Assert.Equal(1, summary.StartupChanges);
            Assert.Equal(1, summary.ServiceChanges);
            Assert.Equal(1, summary.RestorePoints);
            Assert.Equal(1, summary.CriticalEvents);
            // LastSnapshot is expected to be today, not the date written in the stored snapshot.
            Assert.Equal(DateTime.Today, summary.LastSnapshot.Value.Date);
        }

        public override void Dispose()
        {
            service?.Dispose();
            base.Dispose();
        }
    }
}
