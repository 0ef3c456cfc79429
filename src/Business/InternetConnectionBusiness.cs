using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The network connections that are up.
    /// </summary>
    public class InternetConnectionBusiness : Business<List<InternetConnection>, IInternetConnectionData>
    {
        /// <summary>"Connected": whether a connection that is up has a default gateway.</summary>
        public List<Dictionary<string, string>> IsConnectedToInternet()
        {
            bool connected = GetInformation().Any(c => c.DefaultIPGateway != string.Empty);
            return new List<Dictionary<string, string>> { new Dictionary<string, string> { { "Connected", connected.ToString() } } };
        }
    }
}
