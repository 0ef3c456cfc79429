using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// Runs the WQL queries of the data-access classes.
    /// </summary>
    internal static class Wmi
    {
        public static List<ManagementBaseObject> Query(string wql, string scope = @"root\CIMV2")
        {
            return new ManagementObjectSearcher(scope, wql).Get().Cast<ManagementBaseObject>().ToList();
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
