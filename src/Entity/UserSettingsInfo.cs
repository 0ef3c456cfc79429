namespace Entity
{
    /// <summary>
    /// The current user's own settings of the program (UserSettings.xml in app data).
    /// </summary>
    public class UserSettingsInfo
    {
        public string Language { get; set; }
        public bool ShowNotifications { get; set; }
        public bool FirstTime { get; set; }
    }
}
