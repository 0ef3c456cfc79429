using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business
{
    /// <summary>
    /// The enterprise customization, in the given culture where the enterprise made one for it.
    /// </summary>
    public class LargeEnterpriseBusiness : Business<LargeEnterpriseInfo, ILargeEnterpriseData>
    {
        public LargeEnterpriseBusiness(string culture)
        {
            Data.Culture = culture;
        }

        /// <summary>Disables, in the alert definitions file, the alerts the enterprise turned off.</summary>
        public void UpdateDisabledAlerts(LargeEnterpriseInfo info)
        {
            var alerts = AlertFileWriter.GetAlertList();
            alerts.ForEach(alert => alert.Enabled = alert.Enabled && !info.DisabledAlerts.Contains(alert.Name));
            AlertFileWriter.SaveAlertList(alerts);
        }
    }
}
