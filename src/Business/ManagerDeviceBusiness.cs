using System.Collections.Generic;
using Business.DataAccess.DataAccess;

namespace Business
{
    /// <summary>
    /// The devices as the Device Manager lists them, with their problem code (0 when none).
    /// </summary>
    public static class ManagerDeviceBusiness
    {
        public static List<Dictionary<string, string>> GetDeviceManager()
        {
            return Wmi.Rows("Win32_PnPEntity", "Name", "PNPClass", "Status", "ConfigManagerErrorCode");
        }
    }
}
