/*
 * Tests WMIPerformance readings against the TestHost repository. The memory method returns one
 * dictionary, and the processor method returns one row per instance. When the classes are removed,
 * each method, including DefragAnalyzeVolumes, must return an ERRO entry starting with Invalid
 * class rather than throw.
 */
using System.Linq;
using Xunit;

namespace RenvoVel.Tests
{
    public class WMIPerformanceTests : TestHost
    {
        [Fact]
        public void MemoryGivesAvailableMegabytes()
        {
            Assert.Equal("6144", WMIPerformance.GetPerfFormattedData_PerfOS_Memory()["AvailableMBytes"]);
        }

        [Fact]
        public void ProcessorGivesOneRowPerInstance()
        {
            var rows = WMIPerformance.GetPerfFormattedData_PerfOS_Processor();

            Assert.Equal(new[] { "0", "1", "_Total" }, rows.Select(r => r["Name"]));
            // rows[1] is the instance named "1", whose PercentProcessorTime in the fixture is 30.
            Assert.Equal("30", rows[1]["PercentProcessorTime"]);
        }

        [Fact]
        public void MissingClassGivesErroEntry()
        {
            Repository["root\\CIMV2"].AsObject().Remove("Win32_PerfFormattedData_PerfOS_Memory");
            Repository["root\\CIMV2"].AsObject().Remove("Win32_PerfFormattedData_PerfOS_Processor");
            Repository["root\\CIMV2"].AsObject().Remove("Win32_Volume");
            // The save comes after all three removals and before any method is called.
            SaveRepository();

            Assert.StartsWith("Invalid class", WMIPerformance.GetPerfFormattedData_PerfOS_Memory()["ERRO"]);
            Assert.StartsWith("Invalid class", WMIPerformance.GetPerfFormattedData_PerfOS_Processor().Single()["ERRO"]);
            Assert.StartsWith("Invalid class", WMIMethodsController.DefragAnalyzeVolumes().Single()["ERRO"]);
        }
    }
}
