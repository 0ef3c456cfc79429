/*
 * Lists only the Plug and Play devices whose ConfigManagerErrorCode is nonzero, the WMI sign of a
 * device not working properly; the code is kept as ErrorCode, and a machine whose devices all work
 * gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class DeviceManagerData : IDeviceManagerData
    {
        public List<DeviceManagerInfo> Read()
        {
            return Wmi.Query("SELECT Name, DeviceID, ConfigManagerErrorCode FROM Win32_PnPEntity")
                .Where(d => Wmi.Number(d, "ConfigManagerErrorCode") != 0)
                .Select(d => new DeviceManagerInfo { Name = Wmi.Text(d, "Name"), DeviceID = Wmi.Text(d, "DeviceID"), ErrorCode = (int)Wmi.Number(d, "ConfigManagerErrorCode") })
                .ToList();
        }
    }
}
