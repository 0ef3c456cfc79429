// Stand-in for System.Management (WMI), which only works on Windows. It holds the members the
// program calls and answers them from a JSON repository of WMI instances: the file named by the
// environment variable WMI_REPOSITORY, else wmi-repository.json beside the program. The file is
// shaped { "<namespace>": { "<class>": [ { "<property>": value, "<method>": { outputs } } ] } }.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal static class Repository
    {
        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("WMI_REPOSITORY");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "wmi-repository.json") : path;
            }
        }

        internal static JsonObject Load()
        {
            return (JsonObject)JsonNode.Parse(File.ReadAllText(FilePath));
        }

        /// <summary>
        /// The instances of a class; the namespace may carry a server prefix (\\.\root\cimv2) and
        /// both names are matched without regard to case, as WMI does.
        /// </summary>
        internal static JsonArray Instances(JsonObject root, string scope, string className)
        {
            string ns = Regex.Replace(scope ?? string.Empty, @"^\\\\[^\\]+\\", string.Empty);
            JsonObject classes = Find(root, ns) as JsonObject;
            JsonArray instances = classes == null ? null : Find(classes, className) as JsonArray;
            if (instances == null)
                throw new ManagementException("Invalid class");
            return instances;
        }

        internal static JsonNode Find(JsonObject node, string name)
        {
            return node.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }

        /// <summary>Whether the instance holds each value, compared as WMI compares text.</summary>
        internal static bool Matches(JsonObject instance, IEnumerable<(string Name, string Value)> conditions)
        {
            return conditions.All(c => string.Equals(Text(Find(instance, c.Name)), c.Value, StringComparison.OrdinalIgnoreCase));
        }

        internal static object ToValue(JsonNode node)
        {
            if (node is JsonArray array)
                return array.Select(ToValue).ToArray();
            if (node is not JsonValue value)
                return null;
            JsonElement element = value.GetValue<JsonElement>();
            switch (element.ValueKind)
            {
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number: return element.TryGetInt64(out long l) ? l : element.GetDouble();
                default: return null;
            }
        }

        /// <summary>The text WMI compares in a WHERE clause or an object path.</summary>
        internal static string Text(JsonNode node)
        {
            return Convert.ToString(ToValue(node), CultureInfo.InvariantCulture);
        }

        internal static string Unquote(string value)
        {
            if (value.Length >= 2 && (value[0] == '\'' || value[0] == '"'))
                return Regex.Replace(value.Substring(1, value.Length - 2), @"\\(.)", "$1");
            return value;
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        internal readonly JsonObject Properties;

        internal ManagementBaseObject(JsonObject properties)
        {
            Properties = properties;
        }

        /// <summary>A property the object lacks reads as null.</summary>
        public object this[string propertyName]
        {
            // A property the instance lacks gives null in this stub, unlike System.Management,
            // which throws a ManagementException (Not found) for an unknown property name.
            get { return Properties == null ? null : Repository.ToValue(Repository.Find(Properties, propertyName)); }
        }

        /// <summary>
        /// Does nothing here, unlike the library, which releases the underlying WMI object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly string scope;
        private readonly string className;

        internal ManagementObject(string scope, string className, JsonObject instance) : base(instance)
        {
            this.scope = scope;
            this.className = className;
        }

        /// <summary>Binds to the instance that an object path such as Class.Key='value' names.</summary>
        public ManagementObject(string scope, string path, ObjectGetOptions options)
            : this(scope, path.Split('.')[0], FindInstance(scope, path))
        {
        }

        private static JsonObject FindInstance(string scope, string path)
        {
            Match match = Regex.Match(path, @"^(\w+)\.(.+)$");
            if (!match.Success)
                throw new ManagementException("Invalid object path");
            var keys = Regex.Matches(match.Groups[2].Value, @"(\w+)=('(?:\\.|[^'\\])*'|""(?:\\.|[^""\\])*""|[^,]+)")
                .Select(k => (Name: k.Groups[1].Value, Value: Repository.Unquote(k.Groups[2].Value))).ToList();
            JsonObject instance = Repository.Instances(Repository.Load(), scope, match.Groups[1].Value).OfType<JsonObject>()
                .FirstOrDefault(i => Repository.Matches(i, keys));
            if (instance == null)
                throw new ManagementException("Not found");
            return instance;
        }

        /// <summary>
        /// Answers an instance method with the outputs the instance holds under the method's name;
        /// Delete removes the instance from the repository.
        /// </summary>
        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            if (methodName == "Delete" && Properties?.Parent is JsonArray instances)
            {
                JsonNode root = Properties.Root;
                instances.Remove(Properties);
                File.WriteAllText(Repository.FilePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
                return new ManagementBaseObject((JsonObject)JsonNode.Parse("{\"ReturnValue\": 0}"));
            }
            if (Properties == null || Repository.Find(Properties, methodName) is not JsonObject outputs)
                throw new ManagementException("Invalid method");
            return new ManagementBaseObject(outputs);
        }

        /// <summary>
        /// Win32_Process.Create starts the command line it is given and returns 0, or 9 (path not
        /// found) when there is no such program; other methods answer as the instance says.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            if (string.Equals(className, "Win32_Process", StringComparison.OrdinalIgnoreCase) && methodName == "Create")
            {
                string[] command = args[0].ToString().Split(' ', 2);
                try
                {
                    // Here the command line is started as a child of this process, split at its
                    // first space into program and arguments, whereas WMI's Win32_Process.Create
                    // starts it through the WMI service.
                    Process.Start(new ProcessStartInfo(command[0], command.Length > 1 ? command[1] : string.Empty) { UseShellExecute = false });
                    return 0u;
                }
                catch (Win32Exception)
                {
                    return 9u;
                }
            }
            return InvokeMethod(methodName, null, null)["ReturnValue"];
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(scope.Path, path.Path, (JsonObject)null)
        {
            Repository.Instances(Repository.Load(), scope.Path, path.Path);
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        private readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The stand-in holds no WMI resources, so there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string scope;
        private readonly string query;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            this.scope = scope;
            query = queryString;
        }

        /// <summary>
        /// Runs SELECT props|* FROM class [WHERE prop = value [AND ...]]: the instances that match,
        /// with the selected properties.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            // Only SELECT with equality conditions joined by AND is parsed; WQL that WMI accepts,
            // such as LIKE, OR, <> or ASSOCIATORS OF, throws Invalid query in this stub.
            Match match = Regex.Match(query, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!match.Success)
                throw new ManagementException("Invalid query");
            Match where = Regex.Match(match.Groups[3].Value, @"^(?:(\w+)\s*=\s*('[^']*'|""[^""]*""|[^\s'""]+)\s*(?:\bAND\s+|$))*$", RegexOptions.IgnoreCase);
            if (!where.Success)
                throw new ManagementException("Invalid query");
            var conditions = where.Groups[1].Captures.Zip(where.Groups[2].Captures, (n, v) => (Name: n.Value, Value: Repository.Unquote(v.Value))).ToList();
            string[] selected = match.Groups[1].Value.Split(',').Select(p => p.Trim()).ToArray();
            string className = match.Groups[2].Value;

            var items = new List<ManagementBaseObject>();
            foreach (JsonObject instance in Repository.Instances(Repository.Load(), scope, className).OfType<JsonObject>())
            {
                if (!Repository.Matches(instance, conditions))
                    continue;
                JsonObject result = selected.Length == 1 && selected[0] == "*"
                    ? (JsonObject)instance.DeepClone()
                    : new JsonObject(instance.Where(p => selected.Contains(p.Key, StringComparer.OrdinalIgnoreCase))
                        .Select(p => KeyValuePair.Create(p.Key, p.Value?.DeepClone())));
                items.Add(new ManagementObject(scope, className, result));
            }
            return new ManagementObjectCollection(items);
        }

        public void Dispose()
        {
        }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        public string QueryString { get; set; }
    }

    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        public ManagementScope(string path, ConnectionOptions options)
        {
            // The connection options are dropped here, unlike the library, which keeps them in
            // Options for the connection, so EnablePrivileges has no effect.
            Path = path;
        }

        public string Path { get; }
    }

    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public class ObjectGetOptions
    {
    }

    public class InvokeMethodOptions
    {
    }
}
