using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;
using Newtonsoft.Json;
using RenvoVel;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// Talks to the diagnostics engine, the program LORRILIAServiceDiag beside this one. Its runs
    /// write their results to HardwareScan.json (the hardware scan) or DiagResults.json in app data;
    /// DiagResults.json.earlier keeps the results of the runs before.
    /// </summary>
    public class DiagData : IDiagData
    {
        private static readonly string Engine = Path.Combine(AppContext.BaseDirectory, "LORRILIAServiceDiag");

        /// <summary>The catalogue, each test with its latest result.</summary>
        public List<DiagnosticModule> Read()
        {
            List<DiagnosticModule> modules;
            using (Process engine = Start("catalogue"))
            {
                string catalogue = engine.StandardOutput.ReadToEnd();
                engine.WaitForExit();
                if (engine.ExitCode != 0)
                    throw new IOException("The diagnostics engine gave no catalogue");
                modules = JsonConvert.DeserializeAnonymousType(catalogue, new { modules = new List<DiagnosticModule>() }).modules;
            }
            var latest = Latest(Results(true).Concat(Results(false))).ToDictionary(r => r.Token);
            foreach (DiagnosticModule module in modules)
            {
                foreach (DiagnosticDevice device in module.Devices)
                {
                    device.Module = module.Token;
                    foreach (DiagnosticTest test in device.Tests)
                    {
                        test.Device = device.Token;
                        test.Result = latest.GetValueOrDefault(test.Token)?.Result;
                        test.Date = latest.GetValueOrDefault(test.Token)?.Date;
                    }
                }
            }
            return modules;
        }

        /// <summary>
        /// The engine rewrites the results file of a run: before a run other than the hardware
        /// scan, the latest result of each test so far is kept in DiagResults.json.earlier.
        /// </summary>
        public Process Run(bool hardwareScan, string tokens)
        {
            if (!hardwareScan)
                File.WriteAllText(ResultsFile(false) + ".earlier", JsonConvert.SerializeObject(Latest(Results(false))));
            return Start("run", ResultsFile(hardwareScan), tokens ?? string.Empty);
        }

        public List<DiagnosticTest> Results(bool hardwareScan)
        {
            return hardwareScan ? ReadResults(ResultsFile(true)) : ReadResults(ResultsFile(false) + ".earlier").Concat(ReadResults(ResultsFile(false))).ToList();
        }

        private static List<DiagnosticTest> ReadResults(string file)
        {
            return File.Exists(file) ? JsonConvert.DeserializeObject<List<DiagnosticTest>>(File.ReadAllText(file)) : new List<DiagnosticTest>();
        }

        private static IEnumerable<DiagnosticTest> Latest(IEnumerable<DiagnosticTest> results)
        {
            return results.GroupBy(r => r.Token).Select(g => g.OrderBy(r => r.Date).Last());
        }

        private static string ResultsFile(bool hardwareScan)
        {
            return Util.AppDataFile(hardwareScan ? "HardwareScan.json" : "DiagResults.json");
        }

        private static Process Start(params string[] args)
        {
            var start = new ProcessStartInfo(Engine) { UseShellExecute = false, RedirectStandardOutput = args[0] == "catalogue" };
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            return Process.Start(start);
        }
    }
}
