/*
 * Builds gigabyte figures for the pages from the logical disks that StorageDeviceBusiness reads:
 * total and used space over all disks, and the disk with the most free space. Each call reads the
 * drives again.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Entity;
using RenvoVel;

namespace Business
{
    /// <summary>
    /// Sums over the logical disks that StorageDeviceBusiness reads; sizes in gigabytes.
    /// </summary>
    public static class HardDriveBusiness
    {
        public static List<Dictionary<string, string>> GetTotalUsedSpace()
        {
            List<LogicalDiskInfo> disks = LogicalDisks();
            // Size and FreeSpace are byte counts held as text, summed as doubles and converted to
            // gigabytes only at the end; e.g. 500000000000 and 250000000000 bytes with
            // 100000000000 free give a total of 750000000000 and a used figure of 650000000000
            // bytes before conversion.
            double size = disks.Sum(d => double.Parse(d.Size, CultureInfo.InvariantCulture));
            double free = disks.Sum(d => double.Parse(d.FreeSpace, CultureInfo.InvariantCulture));
            return new List<Dictionary<string, string>>
            {
                new Dictionary<string, string>
                {
                    { "TotalSpace", Util.ConvertBytesToGigabytes(size.ToString(CultureInfo.InvariantCulture)) },
                    { "UsedSpace", Util.ConvertBytesToGigabytes((size - free).ToString(CultureInfo.InvariantCulture)) }
                }
            };
        }

        /// <summary>The logical disk with the most free space.</summary>
        public static List<Dictionary<string, string>> GetLogicalMoreFreeSpace()
        {
            // First throws when no logical disk with a size exists; among equal free spaces the
            // earlier disk wins, since OrderByDescending keeps the input order.
            LogicalDiskInfo disk = LogicalDisks().OrderByDescending(d => double.Parse(d.FreeSpace, CultureInfo.InvariantCulture)).First();
            return new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { { "DriveLetter", disk.Caption }, { "FreeSpace", Util.ConvertBytesToGigabytes(disk.FreeSpace) } }
            };
        }

        private static List<LogicalDiskInfo> LogicalDisks()
        {
            // Logical disks with an empty Size are dropped before the callers parse Size and
            // FreeSpace as numbers.
            return new StorageDeviceBusiness().GetInformation().SelectMany(d => d.LogicalDisks).Where(d => d.Size != string.Empty).ToList();
        }
    }
}
