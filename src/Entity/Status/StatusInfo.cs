using System.Xml.Serialization;

namespace Entity.Status
{
    /// <summary>
    /// The status of one screen of the front end, an element of Status.xml in app data.
    /// </summary>
    public class StatusInfo
    {
        [XmlAttribute] public string Screen { get; set; }
        [XmlAttribute] public string Status { get; set; }
    }
}
