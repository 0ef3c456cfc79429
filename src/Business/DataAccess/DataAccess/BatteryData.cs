/*
 * Maps each Win32_Battery instance to a BatteryInfo, so a machine without batteries gives an empty
 * list. EstimatedChargeRemaining, a percentage, is cast to int, while the two capacities keep the
 * type that Wmi.Number returns.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class BatteryData : IBatteryData
    {
        public List<BatteryInfo> Read()
        {
            return Wmi.Query("SELECT DeviceID, Name, EstimatedChargeRemaining, DesignCapacity, FullChargeCapacity FROM Win32_Battery")
                .Select(b => new BatteryInfo
                {
                    DeviceID = Wmi.Text(b, "DeviceID"),
                    Name = Wmi.Text(b, "Name"),
                    EstimatedChargeRemaining = (int)Wmi.Number(b, "EstimatedChargeRemaining"),
                    DesignCapacity = Wmi.Number(b, "DesignCapacity"),
                    FullChargeCapacity = Wmi.Number(b, "FullChargeCapacity")
                }).ToList();
        }
    }
}
