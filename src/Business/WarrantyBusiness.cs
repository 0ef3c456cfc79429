using System;
using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The warranty: from the support web service when refreshed or not cached yet, else from the cache.
    /// </summary>
    public class WarrantyBusiness : Business<WarrantyInfo, IWarrantyData>
    {
        public WarrantyInfo GetInformation(bool isRefresh)
        {
            Data.Refresh = isRefresh;
            return GetInformation();
        }

        /// <summary>WarrantyPerformance: the warranty has ended or ends within the threshold in days.</summary>
        public Alert GetMainAlert(List<Alert> alerts, WarrantyInfo info)
        {
            return MainAlert(alerts, "WarrantyPerformance", threshold => info.EndDate < DateTime.Now.AddDays(threshold));
        }
    }
}
