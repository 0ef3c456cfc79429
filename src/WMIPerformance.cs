/*
 * Reads performance counters through WMI queries on root\CIMV2 and returns them as string
 * dictionaries, converting each property with Util.GetValue. Failures are reported to the
 * ErrorHandler singleton and also written into the returned data under an ERRO key holding the
 * message and stack trace, so callers get a value instead of an exception. A private helper
 * instead launches a separate executable and returns its whole standard output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;

namespace RenvoVel {
    public class WMIPerformance {
        /// <summary>
        /// Recupera a quantidade de memória disponível em Megabytes
        /// </summary>
        public static Dictionary<string, string> GetPerfFormattedData_PerfOS_Memory() {
            Dictionary<string, string> result = new Dictionary<string, string>();

            try {
                #region Busca
                ObjectQuery query = new ObjectQuery(
                    @"SELECT AvailableMBytes FROM Win32_PerfFormattedData_PerfOS_Memory"
                );
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", query.QueryString);
                #endregion

                // The value is stored under the key AvailableMBytes. When the query returns no
                // instance, the dictionary comes back empty.
                foreach (ManagementObject managementObject in searcher.Get()) {
                    result.Add("AvailableMBytes", RenvoVel.Util.GetValue(managementObject["AvailableMBytes"]));
                }

                return result;

            } catch (ManagementException ex) {
                ErrorHandler.getInstance().handle(ex);
                result.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                return result;
            } catch (Exception ex) {
                ErrorHandler.getInstance().handle(ex);
                result.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                return result;
            }
        }

        /// <summary>
        /// Recupera os dados de Processor
        /// </summary>
        public static List<Dictionary<string, string>> GetPerfFormattedData_PerfOS_Processor() {
            var list = new List<Dictionary<string, string>>();
            var properties = new Dictionary<string, string>();

            try {
                #region Busca
                ObjectQuery query = new ObjectQuery(
                    @"SELECT Name, PercentProcessorTime FROM Win32_PerfFormattedData_PerfOS_Processor"
                );
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2", query.QueryString);
                #endregion

                // Each processor instance becomes its own dictionary holding Name,
                // PercentProcessorTime and a DIV marker entry. A fresh dictionary is created after
                // each Add, so the list never holds the same object twice.
                foreach (ManagementObject managementObject in searcher.Get()) {
                    properties.Add("Name", RenvoVel.Util.GetValue(managementObject["Name"]));
                    properties.Add("PercentProcessorTime", RenvoVel.Util.GetValue(managementObject["PercentProcessorTime"]));
                    properties.Add("DIV", "DIV");

                    list.Add(properties);

                    properties = new Dictionary<string, string>();
                }

            } catch (ManagementException ex) {
                // The error goes into the current dictionary, which may already hold the Name of a
                // row that failed midway. That dictionary is appended after any rows read before
                // the failure.
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
            } catch (Exception ex) {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
            }

            return list;
        }


        private static string RunAlertsBattery32() {
            string output = string.Empty;

            var processStartInfo = new ProcessStartInfo("LorriliaService32.exe");
            processStartInfo.Arguments = "WMI WMIPerformance GetAlertsBattery32";
            processStartInfo.UseShellExecute = false;
            processStartInfo.RedirectStandardInput = true;
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.CreateNoWindow = true;

            using (Process process = Process.Start(processStartInfo)) {
                var standardInput = process.StandardInput;
                var standardOutput = process.StandardOutput;

                // Closing the redirected input first tells the child that no input will come.
                // ReadToEnd then blocks until the child closes its output. Exceptions from
                // starting the process are not caught here.
                standardInput.Close();

                output = standardOutput.ReadToEnd();
            }
            return output;
        }
    }
}
