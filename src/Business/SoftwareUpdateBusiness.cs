using System;
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.DataAccess;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class SoftwareUpdateBusiness : Business<SoftwareUpdatesInfo, ISoftwareUpdateData>
    {
        /// <summary>The system update program, tvsu.exe in the folder of "System Update".</summary>
        public static string PathTVSU()
        {
            return Wmi.InstallLocation("System Update") + "tvsu.exe";
        }

        public static Dictionary<string, string> GetTVSUInformation()
        {
            var product = Wmi.Query("SELECT Name, Version FROM Win32_Product WHERE Name = 'System Update'").First();
            return new Dictionary<string, string> { { "Name", Wmi.Text(product, "Name") }, { "Version", Wmi.Text(product, "Version") }, { "Path", PathTVSU() } };
        }

        /// <summary>SoftwareUpdatePerformance: no update, or the newest is older than the threshold in days.</summary>
        public Alert GetMainAlert(List<Alert> alerts, SoftwareUpdatesInfo info)
        {
            return MainAlert(alerts, "SoftwareUpdatePerformance", threshold => info.LastUpdate == null || info.LastUpdate < DateTime.Now.AddDays(-threshold));
        }
    }
}
