using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class MemoryBusiness : Business<MemoryInfo, IMemoryData>
    {
        /// <summary>MemoryPerformance: the used share of memory is over the threshold percent.</summary>
        public Alert GetMainAlert(List<Alert> alerts, MemoryInfo info)
        {
            return MainAlert(alerts, "MemoryPerformance", threshold => info.UsedPercentage > threshold);
        }
    }
}
