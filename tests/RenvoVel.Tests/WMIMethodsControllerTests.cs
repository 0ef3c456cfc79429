/*
 * Tests WMIMethodsController against the repository fixture from TestHost. One test inserts a
 * not-ready Win32_Volume and saves it before analysing volumes. Another looks up a volume by its
 * raw device ID. A third checks that the password method reports a run and opens netplwiz.exe.
 */
using System.Linq;
using Xunit;

namespace RenvoVel.Tests
{
    public class WMIMethodsControllerTests : TestHost
    {
        [Fact]
        public void DefragAnalyzeVolumesKeepsNonSystemVolumesThatNeedNoDefrag()
        {
            // A volume that is not ready: its analysis fails, and the volumes after it still count.
            Instances("Win32_Volume").Insert(0, System.Text.Json.Nodes.JsonNode.Parse(@"{""Caption"": ""E:\\"", ""DeviceID"": ""\\\\?\\Volume{e}\\"", ""SystemVolume"": false}"));
            SaveRepository();

            var volumes = WMIMethodsController.DefragAnalyzeVolumes();

            // Single fails unless exactly one volume comes back, so the inserted E:\ entry must be
            // absent from the result.
            Assert.Equal("C:\\", volumes.Single()["Caption"]);
        }

        [Fact]
        public void DefragAnalyzerFindsVolumeByDeviceIdWithBackslashes()
        {
            var result = WMIMethodsController.DefragAnalyzer(@"\\?\Volume{1b2c3d4e-0000-0000-0000-200000000000}\").Single();

            Assert.Equal("True", result["DefragRecommended"]);
            Assert.Equal("0", result["ReturnValue"]);
        }

        [Fact]
        public void UserAccountPasswordOpensTheUserAccountsDialog()
        {
            Assert.Equal("true", WMIMethodsController.UserAccountPassword().Single()["Run"]);
            Assert.True(Opened("netplwiz.exe"));
        }
    }
}
