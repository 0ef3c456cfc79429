using System;
using System.Diagnostics;
using System.Globalization;

namespace PerformanceMonitor
{
    /// <summary>
    /// Performance Monitor alerts (data collector sets), made and removed through logman.exe.
    /// </summary>
    public class Alerts
    {
        /// <summary>An alert on a counter threshold such as \Memory\% Committed Bytes In Use>90, sampled every interval seconds.</summary>
        public void AddAlert(string name, string counterThreshold, int sampleInterval, bool start)
        {
            string failure = Logman("create", "alert", name, "-th", counterThreshold, "-si", sampleInterval.ToString(CultureInfo.InvariantCulture), "-f") ?? (start ? Logman("start", name) : null);
            if (failure != null)
                throw new InvalidOperationException("logman.exe: " + failure);
        }

        public void RemoveAlert(string name)
        {
            Logman("stop", name);
            Logman("delete", name);
        }

        /// <summary>Runs logman.exe: what it printed when it failed, else null.</summary>
        private static string Logman(params string[] args)
        {
            var start = new ProcessStartInfo("logman.exe") { UseShellExecute = false, RedirectStandardOutput = true };
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode == 0 ? null : output.Trim();
            }
        }
    }
}
