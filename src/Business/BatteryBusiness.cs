using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business
{
    public class BatteryBusiness : Business<List<BatteryInfo>, IBatteryData>
    {
        /// <summary>The batteries as key:value dictionaries, read in this process.</summary>
        public static List<Dictionary<string, string>> GetBatteryDataIdea()
        {
            return Util.ConvertToListDictionary(new BatteryBusiness().GetInformation());
        }

        /// <summary>
        /// A new battery can hold more than its design capacity: its health is shown as 100 %.
        /// </summary>
        public static void WorkarroundPathSoftware(List<Dictionary<string, string>> batteries)
        {
            foreach (var battery in batteries.Where(b => b.ContainsKey("Health") && int.TryParse(b["Health"], out int health) && health > 100))
                battery["Health"] = "100";
        }

        /// <summary>BatteryPerformance: a battery whose health is under the threshold percent.</summary>
        public Alert GetMainAlert(List<Alert> alerts, List<BatteryInfo> info)
        {
            return MainAlert(alerts, "BatteryPerformance", threshold => info.Any(b => b.Health < threshold));
        }

        /// <summary>Whether the machine family is ThinkPad.</summary>
        public bool IsThinkPad()
        {
            InitialValuesInfo machine = new InitialValuesBusiness().GetInformation();
            return machine != null && machine.MachineTypeExtension == "ThinkPad";
        }
    }
}
