using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class AntiVirusBusiness : Business<List<AntiVirus>, IAntiVirusData>
    {
        /// <summary>VirusProtectionPerformance: no antivirus is both enabled and up to date.</summary>
        public Alert GetMainAlert(List<Alert> alerts, List<AntiVirus> info)
        {
            return MainAlert(alerts, "VirusProtectionPerformance", threshold => !info.Any(a => a.Enabled && a.UpToDate));
        }
    }
}
