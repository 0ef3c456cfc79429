using System.Collections.Generic;
using System.Linq;
using System.Management;
using RenvoVel;

namespace Business
{
    /// <summary>
    /// The shared printers and folders (from FileAndPrintersBusiness), and what can be done with them.
    /// </summary>
    public static class PrinterFolderSharedBusiness
    {
        public static List<Dictionary<string, string>> GetPrintersShared()
        {
            return Util.ConvertToListDictionary(new FileAndPrintersBusiness().GetInformation().Where(s => s.Kind == "Printer").ToList());
        }

        public static List<Dictionary<string, string>> GetFoldersShared()
        {
            return Util.ConvertToListDictionary(new FileAndPrintersBusiness().GetInformation().Where(s => s.Kind == "Folder").ToList());
        }

        /// <summary>Stops sharing through Win32_Share.Delete; a share that does not exist throws.</summary>
        public static List<Dictionary<string, string>> RemoveShare(string shareName)
        {
            using (var share = new ManagementObject(@"root\CIMV2", "Win32_Share.Name='" + shareName.Replace("\\", "\\\\").Replace("'", "\\'") + "'", null))
            using (ManagementBaseObject result = share.InvokeMethod("Delete", null, null))
                return new List<Dictionary<string, string>> { new Dictionary<string, string> { { "RemoveShare", Util.GetValue(result["ReturnValue"]) } } };
        }

        /// <summary>Opens the Windows printer properties of a shared printer (\\machine\share).</summary>
        public static List<Dictionary<string, string>> PropertiesPrint(string printerPath)
        {
            return Actions.Open("PropertiesPrint", "rundll32.exe", "printui.dll,PrintUIEntry /p /n \"" + printerPath + "\"");
        }
    }
}
