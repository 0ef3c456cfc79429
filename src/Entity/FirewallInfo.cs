namespace Entity
{
    /// <summary>
    /// A firewall product (root\SecurityCenter2 FirewallProduct).
    /// </summary>
    public class FirewallInfo
    {
        public string DisplayName { get; set; }
        public bool Enabled { get; set; }
    }
}
