using System;

namespace Entity
{
    /// <summary>
    /// Whether this machine is registered, as the support web service gives it.
    /// </summary>
    public class ProductRegistrationInfo
    {
        public string SerialNumber { get; set; }
        public bool Registered { get; set; }
        public DateTime? RegistrationDate { get; set; }
    }
}
