/*
 * Exposes security readings as thin wrappers: each method builds a new business object, asks it
 * for information and returns the result unchanged. The firewall and antivirus methods also store
 * an alert in StaticFields under a fixed key. That alert is computed from AlertsXML and the
 * freshly read list when the business object reports itself valid, and is null otherwise, so every
 * call refreshes the stored alert.
 */
using System.Collections.Generic;

using Business;

using Entity;

using Aspect;

namespace RenvoVel {
    public class SecurityController {
        [LogAspect()]
        public SecurityController() {
        }

        /// <summary>
        /// Carrega as informacoes sobre senhas
        /// </summary>
        [LogAspect()]
        public List<PasswordInfo> GetPasswordInfo() {
            PasswordBusiness passwordBusiness = new PasswordBusiness();
            List<PasswordInfo> password = passwordBusiness.GetInformation();
            return password;
        }

        /// <summary>
        /// Carrega as informacoes sobre internet
        /// </summary>
        [LogAspect()]
        public List<InternetConnection> GetInternetConnectionInfo() {
            InternetConnectionBusiness internetConnection = new InternetConnectionBusiness();
            return internetConnection.GetInformation();
        }
        
        /// <summary>
        /// Carrega as informacoes sobre firewall
        /// </summary>
        [LogAspect()]
        public List<FirewallInfo> GetFirewallInfo() {
            FirewallBusiness firewallBusiness = new FirewallBusiness();
            List<FirewallInfo> firewalls = firewallBusiness.GetInformation();

            // IsValid is checked only after GetInformation, so validity reflects the read just
            // done. When it fails, the key is still written, with null, which replaces any earlier
            // alert under FirewallPerformance.
            if (firewallBusiness.IsValid()) {
                Alert result = firewallBusiness.GetMainAlert(StaticFields.AlertsXML, firewalls);
                StaticFields.UpdateAlert(result, "FirewallPerformance");
            }
            else
                StaticFields.UpdateAlert(null, "FirewallPerformance");

            return firewalls;
        }

        /// <summary>
        /// Carrega as informacoes sobre fingerprint
        /// </summary>
        [LogAspect()]
        public FingerprintInfo GetFingerprintInfo() {
            var objBusiness = new FingerPrintBusiness();
            FingerprintInfo fpInfo = objBusiness.GetInformation();

            return fpInfo;
        }

        /// <summary>
        /// Carrega as informacoes sobre antivirus.
        /// </summary>
        [LogAspect()]
        public static List<AntiVirus> GetAntivirusesInfo() {
            // Unlike its siblings this method is static, so callers need no instance. The flow
            // mirrors GetFirewallInfo, but the alert is stored under the key
            // VirusProtectionPerformance.
            AntiVirusBusiness antiVirusBusiness = new AntiVirusBusiness();
            List<AntiVirus> antiviruses = antiVirusBusiness.GetInformation();

            if (antiVirusBusiness.IsValid()) {
                Alert result = antiVirusBusiness.GetMainAlert(StaticFields.AlertsXML, antiviruses);

                StaticFields.UpdateAlert(result, "VirusProtectionPerformance");
            }
            else
                StaticFields.UpdateAlert(null, "VirusProtectionPerformance");

            return antiviruses;
        }
    }
}
