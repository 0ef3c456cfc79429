using System;
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class BatteryBusiness : Business<List<BatteryInfo>, IBatteryData>
    {
        /// <summary>BatteryPerformance: a battery whose health is under the threshold percent.</summary>
        public Alert GetMainAlert(List<Alert> alerts, List<BatteryInfo> info)
        {
            return MainAlert(alerts, "BatteryPerformance", threshold => info.Any(b => b.Health < threshold));
        }

        /// <summary>Whether the machine family (Win32_ComputerSystem.SystemFamily) is ThinkPad.</summary>
        public bool IsThinkPad()
        {
            InitialValuesInfo machine = new InitialValuesBusiness().GetInformation();
            return machine != null && machine.MachineTypeExtension.StartsWith("ThinkPad", StringComparison.OrdinalIgnoreCase);
        }
    }
}
