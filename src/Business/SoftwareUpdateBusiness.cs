using System;
using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class SoftwareUpdateBusiness : Business<SoftwareUpdatesInfo, ISoftwareUpdateData>
    {
        /// <summary>SoftwareUpdatePerformance: no update, or the newest is older than the threshold in days.</summary>
        public Alert GetMainAlert(List<Alert> alerts, SoftwareUpdatesInfo info)
        {
            return MainAlert(alerts, "SoftwareUpdatePerformance", threshold => info.LastUpdate == null || info.LastUpdate < DateTime.Now.AddDays(-threshold));
        }
    }
}
