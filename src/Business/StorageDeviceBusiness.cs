/*
 * Raises the HDFreeSpace alert when any logical disk on any drive has too little free space.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class StorageDeviceBusiness : Business<List<StorageDeviceInfo>, IStorageDeviceData>
    {
        /// <summary>HDFreeSpace: a logical disk whose free share is under the threshold percent.</summary>
        public Alert GetMainAlert(List<Alert> alerts, List<StorageDeviceInfo> info)
        {
            // A disk counts only if its Size parses to a number above zero. For example, 20 GB
            // free of 200 GB is 10 percent, which is flagged under a threshold of 15.
            return MainAlert(alerts, "HDFreeSpace", threshold => info.SelectMany(d => d.LogicalDisks)
                .Any(l => double.TryParse(l.Size, out double size) && size > 0 && double.Parse(l.FreeSpace) * 100 / size < threshold));
        }
    }
}
