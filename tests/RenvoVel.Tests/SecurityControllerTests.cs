/*
 * Reads the accounts, the network connection and the fingerprint reader from the sample WMI
 * repository through SecurityController. It also checks that SecurityCenter2 productState values
 * raise or clear the firewall and antivirus alerts in StaticFields.MainAlerts.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace RenvoVel.Tests
{
    public class SecurityControllerTests : TestHost
    {
        private readonly SecurityController controller = new SecurityController();

        [Fact]
        public void AccountsConnectionsAndFingerprintReadAsWmiHoldsThem()
        {
            var guest = controller.GetPasswordInfo().Single(p => p.Name == "Guest");
            var connection = controller.GetInternetConnectionInfo().Single();

            Assert.Equal(2, controller.GetPasswordInfo().Count);
            Assert.True(guest.Disabled && !guest.PasswordRequired);
            Assert.Equal("192.0.2.15, fe80::1", connection.IPAddress);
            Assert.Equal("192.0.2.1", connection.DefaultIPGateway);
            Assert.Equal("Synaptics WBDI", controller.GetFingerprintInfo().Name);
            // Dropping the first Win32_PnPEntity and saving the repository makes the fingerprint
            // reader read as not present.
            Instances("Win32_PnPEntity").RemoveAt(0);
            SaveRepository();
            Assert.False(controller.GetFingerprintInfo().Present);
        }

        [Theory]
        [InlineData("FirewallProduct", "FirewallPerformance", 397568, 393472)]
        [InlineData("AntiVirusProduct", "VirusProtectionPerformance", 397568, 393472)]
        [InlineData("AntiVirusProduct", "VirusProtectionPerformance", 397568, 397584)]
        public void ProductStateDecidesTheAlertAndUnreadableDataClearsIt(string className, string key, int passes, int trips)
        {
            // Goes through Program.Main by controller and method name, so the alert rule runs on
            // the same path a command-line call takes.
            System.Action call = () => Start("WMI", "SecurityController", className == "FirewallProduct" ? "GetFirewallInfo" : "GetAntivirusesInfo");

            // Each row gives one productState that leaves the alert clear and one that raises it;
            // Set writes the value to every instance of the class.
            Set(className, "productState", passes, "root\\SecurityCenter2");
            call();
            Assert.False(StaticFields.MainAlerts.ContainsKey(key));

            Set(className, "productState", trips, "root\\SecurityCenter2");
            call();
            Assert.True(StaticFields.MainAlerts.ContainsKey(key));

            // With the product class gone, the alert raised by the previous call must be cleared,
            // not kept.
            Repository["root\\SecurityCenter2"].AsObject().Remove(className);
            SaveRepository();
            call();
            Assert.False(StaticFields.MainAlerts.ContainsKey(key));
        }
    }
}
