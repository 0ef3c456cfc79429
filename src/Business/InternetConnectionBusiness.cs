using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The network connections that are up.
    /// </summary>
    public class InternetConnectionBusiness : Business<List<InternetConnection>, IInternetConnectionData>
    {
    }
}
