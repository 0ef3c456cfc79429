/*
 * Reads total and free physical memory, in kilobytes as WMI reports them, from the
 * Win32_OperatingSystem instance.
 */
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class MemoryData : IMemoryData
    {
        public MemoryInfo Read()
        {
            // First throws when the query returns no instance.
            var os = Wmi.Query("SELECT TotalVisibleMemorySize, FreePhysicalMemory FROM Win32_OperatingSystem").First();
            return new MemoryInfo { TotalMemory = Wmi.Number(os, "TotalVisibleMemorySize"), FreeMemory = Wmi.Number(os, "FreePhysicalMemory") };
        }
    }
}
