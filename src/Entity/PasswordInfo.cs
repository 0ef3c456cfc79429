namespace Entity
{
    /// <summary>
    /// A local user account (Win32_UserAccount) and its password rules.
    /// </summary>
    public class PasswordInfo
    {
        public string Name { get; set; }
        public bool PasswordRequired { get; set; }
        public bool PasswordExpires { get; set; }
        public bool PasswordChangeable { get; set; }
        public bool Disabled { get; set; }
    }
}
