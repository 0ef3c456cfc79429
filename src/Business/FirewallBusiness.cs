/*
 * Holds the security-center firewall list and checks FirewallPerformance when no listed firewall
 * is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class FirewallBusiness : Business<List<FirewallInfo>, IFirewallData>
    {
        /// <summary>FirewallPerformance: no firewall is enabled.</summary>
        public Alert GetMainAlert(List<Alert> alerts, List<FirewallInfo> info)
        {
            // The condition ignores the threshold and also holds for an empty list.
            return MainAlert(alerts, "FirewallPerformance", threshold => !info.Any(f => f.Enabled));
        }
    }
}
