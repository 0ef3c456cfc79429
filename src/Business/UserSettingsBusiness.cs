using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The current user's own settings of the program.
    /// </summary>
    public class UserSettingsBusiness : Business<UserSettingsInfo, IUserSettingsData>
    {
    }
}
