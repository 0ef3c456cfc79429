/*
 * Alerts.xml round-trips through AlertList, a List<Alert> whose XmlRoot makes the root element
 * "Alerts"; reading copies it into a plain list, and saving copies the given list back into an
 * AlertList before writing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Entity;

namespace RenvoVel
{
    /// <summary>
    /// Reads and writes the alert definitions, Alerts.xml in the app-data folder.
    /// </summary>
    public static class AlertFileWriter
    {
        [XmlRoot("Alerts")]
        public class AlertList : List<Alert>
        {
        }

        public static List<Alert> GetAlertList()
        {
            return new List<Alert>(Util.ReadXml<AlertList>(Util.AppDataFile("Alerts.xml")));
        }

        public static void SaveAlertList(List<Alert> alerts)
        {
            AlertList list = new AlertList();
            list.AddRange(alerts);
            Util.WriteXml(Util.AppDataFile("Alerts.xml"), list);
        }
    }
}
