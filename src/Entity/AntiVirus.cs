namespace Entity
{
    /// <summary>
    /// An antivirus product (root\SecurityCenter2 AntiVirusProduct).
    /// </summary>
    public class AntiVirus
    {
        public string DisplayName { get; set; }
        public bool Enabled { get; set; }
        public bool UpToDate { get; set; }
    }
}
