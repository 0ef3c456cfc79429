using System;
using System.IO;
using System.Text.Json.Nodes;
using RenvoVel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenvoVel.Tests
{
    /// <summary>
    /// Gives each test a fresh machine: a copy of the sample WMI repository, empty app-data and
    /// stand-in state folders, and the stand-ins of stubs/bin first on PATH.
    /// </summary>
    public abstract class TestHost : IDisposable
    {
        protected readonly string Temp = Directory.CreateTempSubdirectory("lorrilia-test").FullName;
        protected readonly JsonObject Repository;

        protected TestHost()
        {
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "bin")))
                root = Path.GetDirectoryName(root);
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(Path.Combine(root, "stubs", "bin")))
                Environment.SetEnvironmentVariable("PATH", Path.Combine(root, "stubs", "bin") + ":" + path);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Temp, "config"));
            Environment.SetEnvironmentVariable("STUBS_STATE", Path.Combine(Temp, "state"));
            Environment.SetEnvironmentVariable("DIAG_CATALOGUE", null);
            Repository = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "wmi-repository.json")));
            SaveRepository();
            StaticFields.AlertsXML = null;
            StaticFields.ClearMainAlerts();
        }

        protected string AppData(string name)
        {
            return Path.Combine(Temp, "config", "LORRILIA", name);
        }

        /// <summary>Sets a property on every instance of a class and saves the repository.</summary>
        protected void Set(string className, string property, JsonNode value, string ns = "root\\CIMV2")
        {
            foreach (JsonNode instance in Instances(className, ns))
                instance[property] = value?.DeepClone();
            SaveRepository();
        }

        /// <summary>Writes Repository, as the test changed it, where the WMI stand-in reads it.</summary>
        protected void SaveRepository()
        {
            string file = Path.Combine(Temp, "wmi.json");
            File.WriteAllText(file, Repository.ToJsonString());
            Environment.SetEnvironmentVariable("WMI_REPOSITORY", file);
        }

        /// <summary>Whether a stand-in program records, within five seconds, that it opened this.</summary>
        protected bool Opened(string text)
        {
            string log = Path.Combine(Temp, "state", "opened.log");
            for (int i = 0; i < 50; i++, System.Threading.Thread.Sleep(100))
                if (File.Exists(log) && File.ReadAllText(log).Contains(text))
                    return true;
            return false;
        }

        protected JsonArray Instances(string className, string ns = "root\\CIMV2")
        {
            return (JsonArray)Repository[ns][className];
        }

        /// <summary>Runs the program's start in-process and returns its exit code and output.</summary>
        protected static (int Code, string Out, string Err) Start(params string[] args)
        {
            TextWriter stdout = Console.Out, stderr = Console.Error;
            var output = new StringWriter();
            var error = new StringWriter();
            Console.SetOut(output);
            Console.SetError(error);
            try
            {
                int code = Program.Main(args);
                return (code, output.ToString(), error.ToString());
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetError(stderr);
            }
        }

        public virtual void Dispose()
        {
            Directory.Delete(Temp, true);
        }
    }
}
