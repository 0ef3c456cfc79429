/*
 * Loads UserSettingsInfo from UserSettings.xml in app data, read the same way SettingsData reads
 * Settings.xml.
 */
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business.DataAccess.DataAccess
{
    public class UserSettingsData : IUserSettingsData
    {
        public UserSettingsInfo Read()
        {
            return Util.ReadXml<UserSettingsInfo>(Util.AppDataFile("UserSettings.xml"));
        }
    }
}
