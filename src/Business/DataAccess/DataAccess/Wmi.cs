using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// Runs the WQL queries of the data-access and system-information classes.
    /// </summary>
    internal static class Wmi
    {
        public static List<ManagementBaseObject> Query(string wql, string scope = @"root\CIMV2")
        {
            return new ManagementObjectSearcher(scope, wql).Get().Cast<ManagementBaseObject>().ToList();
        }

        /// <summary>
        /// Each instance of a class (which may carry a WHERE clause) as a dictionary of the given
        /// properties, ending with a DIV entry. "Key=Property" answers a property under the key that
        /// the pages read as well.
        /// </summary>
        public static List<Dictionary<string, string>> Rows(string className, params string[] properties)
        {
            var columns = properties.Select(p => p.Split('=')).ToList();
            return Query("SELECT " + string.Join(", ", columns.Select(c => c[^1]).Distinct()) + " FROM " + className)
                .Select(i => columns.Select(c => KeyValuePair.Create(c[0], List(i, c[^1]))).Append(KeyValuePair.Create("DIV", "DIV")).ToDictionary(e => e.Key, e => e.Value))
                .ToList();
        }

        /// <summary>Where an installed application lives (Win32_Product.InstallLocation).</summary>
        public static string InstallLocation(string productName)
        {
            return Text(Query("SELECT InstallLocation FROM Win32_Product WHERE Name = '" + productName + "'").First(), "InstallLocation");
        }

        public static string Text(ManagementBaseObject instance, string property)
        {
            return RenvoVel.Util.GetValue(instance[property]);
        }

        /// <summary>An array property as its items joined by ", ".</summary>
        public static string List(ManagementBaseObject instance, string property)
        {
            return instance[property] is object[] items ? string.Join(", ", items) : Text(instance, property);
        }

        public static long Number(ManagementBaseObject instance, string property)
        {
            return instance[property] == null ? 0 : System.Convert.ToInt64(instance[property]);
        }

        /// <summary>
        /// The key value in a reference of an association class, e.g. "C:" in
        /// \\HOST\root\cimv2:Win32_LogicalDisk.DeviceID="C:".
        /// </summary>
        public static string Key(object reference)
        {
            Match match = Regex.Match(RenvoVel.Util.GetValue(reference), "=\"(.*)\"$");
            return Regex.Replace(match.Groups[1].Value, @"\\(.)", "$1");
        }
    }
}
