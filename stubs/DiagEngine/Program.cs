// Stand-in for the diagnostics engine, the process LORRILIAServiceDiag that ships beside the
// program. It reads its catalogue, with each test's outcome and duration in milliseconds, from
// the JSON file named by DIAG_CATALOGUE (default diag-catalogue.json beside it):
// { "modules": [ { "Token", "Name", "Devices": [ { "Token", "Name", "Tests": [ { "Token", "Name",
// "Quick", "Outcome", "Duration" } ] } ] } ] }.
//   LORRILIAServiceDiag catalogue                      prints the catalogue without the outcomes
//   LORRILIAServiceDiag run <results file> <tokens>    runs the tests that the comma-separated
//     tokens select (a module, device or test token selects its tests), writing after each test
//     the JSON list of results so far [ { "Token", "Result", "Date" } ]; exits 0 when all passed,
//     1 when a test failed, 2 when the tokens select no test.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

public static class DiagEngine
{
    public static int Main(string[] args)
    {
        string file = Environment.GetEnvironmentVariable("DIAG_CATALOGUE");
        JsonNode catalogue = JsonNode.Parse(File.ReadAllText(string.IsNullOrEmpty(file) ? Path.Combine(AppContext.BaseDirectory, "diag-catalogue.json") : file));
        var tests = catalogue["modules"].AsArray().SelectMany(m => m["Devices"].AsArray()
            .SelectMany(d => d["Tests"].AsArray().Select(t => (Module: (string)m["Token"], Device: (string)d["Token"], Test: t)))).ToList();

        if (args.Length == 1 && args[0] == "catalogue")
        {
            tests.ForEach(t => { t.Test.AsObject().Remove("Outcome"); t.Test.AsObject().Remove("Duration"); });
            Console.WriteLine(catalogue.ToJsonString());
            return 0;
        }
        if (args.Length < 2 || args[0] != "run")
        {
            Console.Error.WriteLine("usage: LORRILIAServiceDiag catalogue | run <results file> <tokens>");
            return 2;
        }

        string[] tokens = (args.Length > 2 ? args[2] : string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var selected = tests.Where(t => tokens.Contains(t.Module) || tokens.Contains(t.Device) || tokens.Contains((string)t.Test["Token"])).ToList();
        var results = new JsonArray();
        foreach (var t in selected)
        {
            Thread.Sleep((int?)t.Test["Duration"] ?? 0);
            results.Add(new JsonObject { ["Token"] = (string)t.Test["Token"], ["Result"] = (string)t.Test["Outcome"], ["Date"] = DateTime.Now });
            File.WriteAllText(args[1] + ".tmp", results.ToJsonString());
            File.Move(args[1] + ".tmp", args[1], true);
        }
        return selected.Count == 0 ? 2 : selected.Any(t => (string)t.Test["Outcome"] != "Passed") ? 1 : 0;
    }
}
