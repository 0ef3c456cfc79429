using System.Net.Http;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class WarrantyData : IWarrantyData
    {
        public bool Refresh { get; set; }

        /// <summary>A machine the service does not know has no warranty to show: that fails.</summary>
        public WarrantyInfo Read()
        {
            return SupportService.Cached<WarrantyInfo>("Warranty.xml", Refresh, "warranty", () => throw new HttpRequestException("No warranty for this machine"));
        }
    }
}
