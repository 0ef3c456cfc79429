/*
 * Loads SettingsInfo from Settings.xml in app data, where SupportService finds SupportServiceUrl.
 */
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business.DataAccess.DataAccess
{
    public class SettingsData : ISettingsData
    {
        public SettingsInfo Read()
        {
            return Util.ReadXml<SettingsInfo>(Util.AppDataFile("Settings.xml"));
        }
    }
}
