namespace Entity
{
    /// <summary>
    /// The program's settings (Settings.xml).
    /// </summary>
    public class SettingsInfo
    {
        public string SupportServiceUrl { get; set; }
    }
}
