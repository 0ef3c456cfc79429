using System.Collections.Generic;
using Business;
using Entity;

namespace RenvoVel
{
    /// <summary>
    /// What the controllers share while the program runs: the alert definitions, the main alert of
    /// each alert key, and the initial values.
    /// </summary>
    public static class StaticFields
    {
        private static List<Alert> alertsXML;
        private static InitialValuesInfo initialValues;

        public static readonly Dictionary<string, Alert> MainAlerts = new Dictionary<string, Alert>();

        /// <summary>The alert definitions, read from the alerts file on first use.</summary>
        public static List<Alert> AlertsXML
        {
            get { return alertsXML ?? (alertsXML = AlertFileWriter.GetAlertList()); }
            set { alertsXML = value; }
        }

        public static InitialValuesInfo InitialValues
        {
            get { return initialValues ?? (initialValues = new InitialValuesBusiness().GetInformation()); }
        }

        /// <summary>Sets the main alert of a key; null clears it.</summary>
        public static void UpdateAlert(Alert alert, string key)
        {
            if (alert == null)
                MainAlerts.Remove(key);
            else
                MainAlerts[key] = alert;
        }

        public static void ClearMainAlerts()
        {
            MainAlerts.Clear();
        }
    }
}
