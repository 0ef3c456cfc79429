/*
 * Lists each processor's name, core count, logical processor count and maximum clock speed as rows
 * for the pages.
 */
using System.Collections.Generic;
using Business.DataAccess.DataAccess;

namespace Business
{
    public static class ProcessorBusiness
    {
        public static List<Dictionary<string, string>> GetCPU()
        {
            // Each row also ends with the DIV entry that Wmi.Rows appends.
            return Wmi.Rows("Win32_Processor", "Name", "NumberOfCores", "NumberOfLogicalProcessors", "MaxClockSpeed");
        }
    }
}
