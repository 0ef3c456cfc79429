using System;
using System.IO;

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
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LORRILIA"); }
        }

        /// <summary>
        /// The text of a WMI property value; a property that is absent or null gives an empty string.
        /// </summary>
        public static string GetValue(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }
    }
}
