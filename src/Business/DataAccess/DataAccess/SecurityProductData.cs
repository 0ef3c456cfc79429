using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The security products that root\SecurityCenter2 lists. Their productState packs, in its
    /// hexadecimal digits, whether the product is on (digit 4 is 1) and whether its signatures are
    /// up to date (digit 2 is 0): 0x061100 is on and up to date, 0x060100 is off.
    /// </summary>
    public class SecurityProductData : IFirewallData, IAntiVirusData
    {
        private static List<(string Name, bool Enabled, bool UpToDate)> Products(string className)
        {
            return Wmi.Query("SELECT displayName, productState FROM " + className, @"root\SecurityCenter2")
                .Select(p => (Wmi.Text(p, "displayName"), (Wmi.Number(p, "productState") >> 12 & 0xF) == 1, (Wmi.Number(p, "productState") >> 4 & 0xF) == 0))
                .ToList();
        }

        List<FirewallInfo> IData<List<FirewallInfo>>.Read()
        {
            return Products("FirewallProduct").Select(p => new FirewallInfo { DisplayName = p.Name, Enabled = p.Enabled }).ToList();
        }

        List<AntiVirus> IData<List<AntiVirus>>.Read()
        {
            return Products("AntiVirusProduct").Select(p => new AntiVirus { DisplayName = p.Name, Enabled = p.Enabled, UpToDate = p.UpToDate }).ToList();
        }
    }
}
