using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The program's settings.
    /// </summary>
    public class SettingsBusiness : Business<SettingsInfo, ISettingsData>
    {
    }
}
