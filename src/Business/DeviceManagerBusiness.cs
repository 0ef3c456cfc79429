using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class DeviceManagerBusiness : Business<List<DeviceManagerInfo>, IDeviceManagerData>
    {
        /// <summary>DeviceManager: more devices report a problem than the threshold allows.</summary>
        public Alert GetMainAlert(List<Alert> alerts, List<DeviceManagerInfo> info)
        {
            return MainAlert(alerts, "DeviceManager", threshold => info.Count > threshold);
        }
    }
}
