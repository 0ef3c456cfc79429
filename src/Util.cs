using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace RenvoVel
{
    /// <summary>
    /// Helpers shared by the controllers.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The program's own files: the folder LORRILIA under the user's application data.
        /// </summary>
        public static string AppDataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "LORRILIA"); }
        }

        /// <summary>
        /// The path of a file in the app-data folder; a file that is missing there is first copied
        /// from the default that ships beside the program, if there is one.
        /// </summary>
        public static string AppDataFile(string name)
        {
            string file = Path.Combine(AppDataFolder, name);
            string shipped = Path.Combine(AppContext.BaseDirectory, name);
            Directory.CreateDirectory(AppDataFolder);
            if (!File.Exists(file) && File.Exists(shipped))
                File.Copy(shipped, file);
            return file;
        }

        public static T ReadXml<T>(string file)
        {
            using (FileStream stream = File.OpenRead(file))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static void WriteXml<T>(string file, T value)
        {
            using (FileStream stream = File.Create(file))
                new XmlSerializer(typeof(T)).Serialize(stream, value);
        }

        /// <summary>
        /// The text of a WMI property value; a property that is absent or null gives an empty string.
        /// </summary>
        public static string GetValue(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// A WMI datetime (yyyyMMddHHmmss.ffffff+UUU), or null when there is none.
        /// </summary>
        public static DateTime? ParseWmiDate(object value)
        {
            string text = GetValue(value);
            return text.Length < 14 ? null : DateTime.ParseExact(text.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each item as a dictionary of its properties, lists left out, ending with a DIV entry.
        /// </summary>
        public static List<Dictionary<string, string>> ConvertToListDictionary<T>(List<T> items)
        {
            var properties = typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(p.PropertyType)).ToList();
            return items.Select(item => properties.Select(p => KeyValuePair.Create(p.Name, GetValue(p.GetValue(item))))
                .Append(KeyValuePair.Create("DIV", "DIV")).ToDictionary(e => e.Key, e => e.Value)).ToList();
        }

        /// <summary>Bytes as gigabytes with two decimals; an empty size stays empty.</summary>
        public static string ConvertBytesToGigabytes(string bytes)
        {
            return string.IsNullOrEmpty(bytes) ? string.Empty : (Convert.ToDouble(bytes, CultureInfo.InvariantCulture) / 1073741824).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs this program (as the 32-bit service would be run) with the words of the call, e.g.
        /// RunCmd32("WMI WMIController ", "GetBatteryData32"), and returns what it printed.
        /// </summary>
        public static string RunCmd32(string command, string method)
        {
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "LorriliaService32"), command + method) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public static void RunApplication(string path, string arguments, bool wait)
        {
            using (Process process = Process.Start(new ProcessStartInfo(path, arguments ?? string.Empty) { UseShellExecute = false }))
            {
                if (wait)
                    process.WaitForExit();
            }
        }

        public static void RemoveLORRILIAAppDataFolder()
        {
            if (Directory.Exists(AppDataFolder))
                Directory.Delete(AppDataFolder, true);
        }

        public static string ConvertFromBase64(string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
    }
}
