/*
 * Keeps total and free physical memory and derives the used percent.
 */
namespace Entity
{
    /// <summary>
    /// Physical memory (Win32_OperatingSystem), in kilobytes.
    /// </summary>
    public class MemoryInfo
    {
        public long TotalMemory { get; set; }
        public long FreeMemory { get; set; }

        public int UsedPercentage
        {
            // The result is truncated: 8000000 total with 2000001 free gives 74. A zero total
            // gives 0.
            get { return TotalMemory == 0 ? 0 : (int)((TotalMemory - FreeMemory) * 100 / TotalMemory); }
        }
    }
}
