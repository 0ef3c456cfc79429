/*
 * Builds each physical drive with the logical disks on its partitions by joining three WMI lists
 * in memory. Drive properties are kept as text, Size included. Association instances hold
 * references, not plain keys, so every join compares Wmi.Key of a reference with a DeviceID or
 * with another reference's key.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The disk drives, each with the logical disks on its partitions, joined through the
    /// association classes Win32_DiskDriveToDiskPartition and Win32_LogicalDiskToPartition.
    /// </summary>
    public class StorageDeviceData : IStorageDeviceData
    {
        public List<StorageDeviceInfo> Read()
        {
            // The association and logical-disk lists are fetched once here and scanned again for
            // each drive below.
            var diskPartitions = Wmi.Query("SELECT Antecedent, Dependent FROM Win32_DiskDriveToDiskPartition");
            var partitionLogicalDisks = Wmi.Query("SELECT Antecedent, Dependent FROM Win32_LogicalDiskToPartition");
            var logicalDisks = Wmi.Query("SELECT DeviceID, VolumeSerialNumber, FileSystem, Size, FreeSpace FROM Win32_LogicalDisk");

            // The drive's DeviceID, e.g. \\.\PHYSICALDRIVE0, is matched with the Antecedent key,
            // which Wmi.Key unescapes from \\\\.\\PHYSICALDRIVE0 to that same text. Each matching
            // partition key, e.g. Disk #0, Partition 1, is matched with LogicalDiskToPartition
            // antecedents, whose dependents, e.g. C:, are matched with Win32_LogicalDisk
            // DeviceIDs. A drive without partitions, or whose partitions carry no logical disk,
            // gets an empty list.
            return Wmi.Query("SELECT DeviceID, Caption, InterfaceType, Manufacturer, Model, SerialNumber, FirmwareRevision, Size FROM Win32_DiskDrive")
                .Select(disk => new StorageDeviceInfo
                {
                    Caption = Wmi.Text(disk, "Caption"),
                    InterfaceType = Wmi.Text(disk, "InterfaceType"),
                    Manufacturer = Wmi.Text(disk, "Manufacturer"),
                    Model = Wmi.Text(disk, "Model"),
                    SerialNumber = Wmi.Text(disk, "SerialNumber"),
                    FirmwareRevision = Wmi.Text(disk, "FirmwareRevision"),
                    Size = Wmi.Text(disk, "Size"),
                    LogicalDisks = diskPartitions
                        .Where(dp => Wmi.Key(dp["Antecedent"]) == Wmi.Text(disk, "DeviceID"))
                        .SelectMany(dp => partitionLogicalDisks.Where(pl => Wmi.Key(pl["Antecedent"]) == Wmi.Key(dp["Dependent"])))
                        .SelectMany(pl => logicalDisks.Where(ld => Wmi.Text(ld, "DeviceID") == Wmi.Key(pl["Dependent"])))
                        .Select(ld => new LogicalDiskInfo
                        {
                            Caption = Wmi.Text(ld, "DeviceID"),
                            VolumeSerialNumber = Wmi.Text(ld, "VolumeSerialNumber"),
                            FileSystem = Wmi.Text(ld, "FileSystem"),
                            Size = Wmi.Text(ld, "Size"),
                            FreeSpace = Wmi.Text(ld, "FreeSpace")
                        }).ToList()
                }).ToList();
        }
    }
}
