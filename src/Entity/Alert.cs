using System.Xml.Serialization;

namespace Entity
{
    /// <summary>
    /// An alert definition from the alert definitions file, and the main alert raised from it.
    /// </summary>
    public class Alert
    {
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public bool Enabled { get; set; }
        [XmlAttribute] public int Threshold { get; set; }
        [XmlAttribute] public string Level { get; set; }
    }
}
