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
            Dictionary<string, string> dicoResult = new Dictionary<string, string>();

            try {
                #region Busca
                ObjectQuery objoQuery = new ObjectQuery(
                    @"SELECT AvailableMBytes FROM Win32_PerfFormattedData_PerfOS_Memory"
                );
                ManagementObjectSearcher manaobSearch = new ManagementObjectSearcher("root\\CIMV2", objoQuery.QueryString);
                #endregion

                foreach (ManagementObject manaoobObject in manaobSearch.Get()) {
                    // Add throws if the query returns more than one row, since the key is fixed;
                    // that throw lands in the catch below and adds "ERRO" to the same dictionary.
                    dicoResult.Add("AvailableMBytes", RenvoVel.Util.GetValue(manaoobObject["AvailableMBytes"]));
                }

                return dicoResult;

            } catch (ManagementException ex) {
                ErrorHandler.getInstance().handle(ex);
                // Errors come back as data under the "ERRO" key instead of propagating, so callers
                // must check for that key.
                dicoResult.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                return dicoResult;
            } catch (Exception ex) {
                ErrorHandler.getInstance().handle(ex);
                dicoResult.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                return dicoResult;
            }
        }

        /// <summary>
        /// Recupera os dados de Processor
        /// </summary>
        public static List<Dictionary<string, string>> GetPerfFormattedData_PerfOS_Processor() {
            var llsResult = new List<Dictionary<string, string>>();
            var ldicResult = new Dictionary<string, string>();

            try {
                #region Busca
                ObjectQuery objoQuery = new ObjectQuery(
                    @"SELECT Name, PercentProcessorTime FROM Win32_PerfFormattedData_PerfOS_Processor"
                );
                ManagementObjectSearcher manaobSearch = new ManagementObjectSearcher("root\\CIMV2", objoQuery.QueryString);
                #endregion

                foreach (ManagementObject manaoobObject in manaobSearch.Get()) {
                    ldicResult.Add("Name", RenvoVel.Util.GetValue(manaoobObject["Name"]));
                    ldicResult.Add("PercentProcessorTime", RenvoVel.Util.GetValue(manaoobObject["PercentProcessorTime"]));
                    // Each row ends with a "DIV" entry, presumably as a marker between processors
                    // for the consumer.
                    ldicResult.Add("DIV", "DIV");

                    llsResult.Add(ldicResult);

                    // A fresh dictionary per row keeps each processor's Name and
                    // PercentProcessorTime separate; reusing one would make the next Add throw on
                    // the duplicate "Name" key.
                    ldicResult = new Dictionary<string, string>();
                }

            } catch (ManagementException ex) {
                ErrorHandler.getInstance().handle(ex);
                // On failure the "ERRO" entry goes into the dictionary still being filled, so rows
                // already added stay ahead of it in the list.
                ldicResult.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                llsResult.Add(ldicResult);
            } catch (Exception ex) {
                ErrorHandler.getInstance().handle(ex);
                ldicResult.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                llsResult.Add(ldicResult);
            }

            return llsResult;
        }


        private static string RunCmd2() {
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

                // Closing the redirected input first means the child reads end-of-input, and
                // reading all output before the process is disposed keeps the call from returning
                // early.
                standardInput.Close();

                output = standardOutput.ReadToEnd();
            }
            return output;
        }
    }
}
