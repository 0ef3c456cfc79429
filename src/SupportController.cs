/*
 * Serves warranty, product registration and configuration history data by creating a fresh
 * business object per call and returning what its GetInformation produces. For warranty and
 * registration, the result also updates a shared alert on StaticFields under a fixed key: when
 * IsValid holds, the alert comes from GetMainAlert with StaticFields.AlertsXML, otherwise the key
 * is cleared with null. Every catch block only rethrows, so callers see the original exception
 * with its stack trace.
 */
using System;
using System.Net.NetworkInformation;
using Entity;
using Business;
using Business.DataAccess;
using Business.DataAccess.Interfaces;
using Aspect;

namespace RenvoVel
{
    public class SupportController
    {
        [LogAspect]
        public SupportController()
        {
        }

        [LogAspect(Category = LogAspectAttribute.AlwaysFull)]
        public WarrantyInfo GetWarrantyInfo(string isRefresh)
        {
            try
            {
                WarrantyBusiness warranty = new WarrantyBusiness();
                // Convert.ToBoolean takes "true" or "false" in any case and turns null into false;
                // any other text throws FormatException, which reaches the caller.
                WarrantyInfo warrantyReturn = warranty.GetInformation(Convert.ToBoolean(isRefresh));
                // Validity is checked only after GetInformation, and the alert is built from that
                // same result, so the order of these calls must stay.
                if (warranty.IsValid())
                    StaticFields.UpdateAlert(warranty.GetMainAlert(StaticFields.AlertsXML, warrantyReturn), "WarrantyPerformance");
                else
                    StaticFields.UpdateAlert(null, "WarrantyPerformance");

                return warrantyReturn; 
            }
            catch (Exception) { throw; }
        }

        [LogAspect(Category = LogAspectAttribute.AlwaysFull)]
        public ProductRegistrationInfo GetProductRegistrationInfo()
        {
            try
            {
                ProductRegistrationBusiness registration = new ProductRegistrationBusiness();
                ProductRegistrationInfo registrationReturn = registration.GetInformation();
                if (registration.IsValid())
                    StaticFields.UpdateAlert(registration.GetMainAlert(StaticFields.AlertsXML, registrationReturn), "ProductRegistrationPerformance");
                else
                    StaticFields.UpdateAlert(null, "ProductRegistrationPerformance");

                return registrationReturn;
            }
            catch (Exception) { throw; }
        }

        [LogAspect(Category = LogAspectAttribute.AlwaysFull)]
        public ProductRegistrationInfo GetProductRegistrationInfoForced()
        {
            try
            {
                ProductRegistrationBusiness registration = new ProductRegistrationBusiness();
                // Set before GetInformation so that call sees it; otherwise this matches
                // GetProductRegistrationInfo and writes the same "ProductRegistrationPerformance"
                // alert.
                registration.forced = true;
                ProductRegistrationInfo registrationReturn = registration.GetInformation();
                if (registration.IsValid())
                    StaticFields.UpdateAlert(registration.GetMainAlert(StaticFields.AlertsXML, registrationReturn), "ProductRegistrationPerformance");
                else
                    StaticFields.UpdateAlert(null, "ProductRegistrationPerformance");

                return registrationReturn;
            }
            catch (Exception) { throw; }
        }

        [LogAspect(Category = LogAspectAttribute.AlwaysFull)]
        public ConfigurationHistoryInfo GetConfigurationHistoryInfo()
        {
            try
            {
                // Unlike the other methods, no alert is updated here; the history is passed
                // straight back.
                ConfigurationHistoryBusiness history = new ConfigurationHistoryBusiness();
                ConfigurationHistoryInfo historyReturn = history.GetInformation();
                return historyReturn;
            }
            catch (Exception) { throw; }
        }
    }
}
