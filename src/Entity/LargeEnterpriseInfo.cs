using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// The enterprise customization (LargeEnterprise.xml in app data).
    /// </summary>
    public class LargeEnterpriseInfo
    {
        public string CompanyName { get; set; }
        public string SupportUrl { get; set; }
        public long customFlags;
        public List<string> DisabledAlerts { get; set; } = new List<string>();
    }
}
