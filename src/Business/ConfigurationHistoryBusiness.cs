using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// A summary of the configuration history.
    /// </summary>
    public class ConfigurationHistoryBusiness : Business<ConfigurationHistoryInfo, IConfigurationHistoryData>
    {
    }
}
