using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The product registration: from the support web service when forced or not cached yet, else
    /// from the cache.
    /// </summary>
    public class ProductRegistrationBusiness : Business<ProductRegistrationInfo, IProductRegistrationData>
    {
        public bool forced
        {
            get { return Data.Refresh; }
            set { Data.Refresh = value; }
        }

        /// <summary>ProductRegistrationPerformance: the machine is not registered.</summary>
        public Alert GetMainAlert(List<Alert> alerts, ProductRegistrationInfo info)
        {
            return MainAlert(alerts, "ProductRegistrationPerformance", threshold => !info.Registered);
        }
    }
}
