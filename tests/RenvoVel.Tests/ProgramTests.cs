/*
 * Runs Program.Main in-process through TestHost.Start and checks how results are printed and which
 * exit code each case gives: 0 on success, 2 for an unknown controller or method or a wrong
 * argument count, and 1 when the called method throws.
 */
using Xunit;

namespace RenvoVel.Tests
{
    public class ProgramTests : TestHost
    {
        [Fact]
        public void ListResultPrintsKeyValueLines()
        {
            var run = Start("WMI", "WMIPerformance", "GetPerfFormattedData_PerfOS_Processor");

            Assert.Equal(0, run.Code);
            // A list result prints one Name:Value line per property, with a DIV:DIV line between
            // rows; carriage returns are dropped so the check holds for either line ending.
            Assert.StartsWith("Name:0\nPercentProcessorTime:12\nDIV:DIV\nName:1", run.Out.Replace("\r", ""));
        }

        [Fact]
        public void ObjectResultPrintsJson()
        {
            var run = Start("WMI", "WMIPerformance", "GetPerfFormattedData_PerfOS_Memory");

            Assert.Equal(0, run.Code);
            Assert.Contains("\"AvailableMBytes\": \"6144\"", run.Out);
        }

        [Fact]
        public void UnknownMethodOrArgumentCountExitsTwo()
        {
            Assert.Equal(2, Start("WMI", "WMIPerformance", "NoSuchMethod").Code);
            Assert.Equal(2, Start("WMI", "WMIMethodsController", "DefragAnalyzer").Code);
            Assert.Equal(2, Start("WMI", "NoSuchController", "DefragAnalyzer").Code);
        }

        [Fact]
        public void ThrowingMethodPrintsMessageAndExitsOne()
        {
            // Points the repository at a file that does not exist, so DefragAnalyzer fails and its
            // message, which names that file, goes to stderr.
            System.Environment.SetEnvironmentVariable("WMI_REPOSITORY", System.IO.Path.Combine(Temp, "absent.json"));

            var run = Start("WMI", "WMIMethodsController", "DefragAnalyzer", "x");

            Assert.Equal(1, run.Code);
            Assert.Contains("absent.json", run.Err);
        }
    }
}
