using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class ProductRegistrationData : IProductRegistrationData
    {
        public bool Refresh { get; set; }

        /// <summary>A machine the service does not know is not registered.</summary>
        public ProductRegistrationInfo Read()
        {
            return SupportService.Cached("ProductRegistration.xml", Refresh, "registration", () => new ProductRegistrationInfo());
        }
    }
}
