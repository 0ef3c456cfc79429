/*
 * Returns one InternetConnection per network adapter configuration with IP enabled, so adapters
 * without an IP binding are left out. IPAddress and DefaultIPGateway are WMI arrays, often holding
 * IPv4 and IPv6 addresses together, so both are read as lists.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class InternetConnectionData : IInternetConnectionData
    {
        public List<InternetConnection> Read()
        {
            return Wmi.Query("SELECT Description, MACAddress, IPAddress, DefaultIPGateway FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = True")
                .Select(c => new InternetConnection
                {
                    Description = Wmi.Text(c, "Description"),
                    MACAddress = Wmi.Text(c, "MACAddress"),
                    IPAddress = Wmi.List(c, "IPAddress"),
                    DefaultIPGateway = Wmi.List(c, "DefaultIPGateway")
                }).ToList();
        }
    }
}
