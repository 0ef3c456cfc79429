using System;
using System.Collections.Generic;
using Entity;
using Business;
using Aspect;
using Newtonsoft.Json;

namespace RenvoVel
{
    /// <summary>
    /// Class used only to call the business layer, so nothing doing logic here.
    /// </summary>
    public class SystemController
    {
        [LogAspect]
        public SystemController()
        {
        }

        [LogAspect]
        public List<StorageDeviceInfo> GetStorageDeviceInfo()
        {
            StorageDeviceBusiness business = new StorageDeviceBusiness();
            List<StorageDeviceInfo> storageInfo = business.GetInformation();

            if (business.IsValid()) {
                StaticFields.UpdateAlert(business.GetMainAlert(StaticFields.AlertsXML, storageInfo), "HDFreeSpace");
            }
            else
            {
                StaticFields.UpdateAlert(null, "HDFreeSpace");
            }
            return storageInfo;
        }

        [LogAspect]
        public UserSettingsInfo GetUserSettingsInfo()
        {
            UserSettingsBusiness business = new UserSettingsBusiness();
            UserSettingsInfo userSettings = business.GetInformation();

            return userSettings;
        }

        [LogAspect]
        public MemoryInfo GetMemoryInfo()
        {
            MemoryBusiness business = new MemoryBusiness();
            MemoryInfo memoryInfo = business.GetInformation();
            if (business.IsValid()) {
                StaticFields.UpdateAlert(business.GetMainAlert(StaticFields.AlertsXML, memoryInfo), "MemoryPerformance");
            }
            else
            {
                StaticFields.UpdateAlert(null, "MemoryPerformance");
            }
            return memoryInfo;
        }

        [LogAspect]
        public BackupInfo GetBackupInfo()
        {
            BackupBusiness business = new BackupBusiness();
            BackupInfo backupInfo = business.GetInformation();

            if (business.IsValid()) {
                StaticFields.UpdateAlert(business.GetMainAlert(StaticFields.AlertsXML, backupInfo), "BackupPerformance");
            }
            else
            {
                StaticFields.UpdateAlert(null, "BackupPerformance");
            }

            return backupInfo;
        }

        [LogAspect]
        public List<SharedObjectInfo> GetFileAndPrinterInfo()
        {
            FileAndPrintersBusiness business = new FileAndPrintersBusiness();
            List<SharedObjectInfo> output = business.GetInformation();

            return output;
        }

        [LogAspect]
        public List<BatteryInfo> GetBatteryInfo()
        {
            BatteryBusiness business = new BatteryBusiness();
            List<BatteryInfo> batteryInfo = business.GetInformation();
            if (business.IsValid()) {
                StaticFields.UpdateAlert(business.GetMainAlert(StaticFields.AlertsXML, batteryInfo), "BatteryPerformance");
            }
            else
            {
                StaticFields.UpdateAlert(null, "BatteryPerformance");
            }


            return batteryInfo;
        }

        [LogAspect]
        public List<BatteryInfo> UpdateBatteryInfo()
        {
            BatteryBusiness business = new BatteryBusiness();
            List<BatteryInfo> batteryInfo = business.GetInformation();
            return batteryInfo;
        }

        [LogAspect]
        public void RetrieveBatteryValueFromService32Bits(string output)
        {
            string batteryOutputJson = Util.ConvertFromBase64(output);

            List<BatteryInfo> batteryInfo = JsonConvert.DeserializeObject<List<BatteryInfo>>(batteryOutputJson);

            BatteryBusiness business = new BatteryBusiness();
            StaticFields.UpdateAlert(business.GetMainAlert(StaticFields.AlertsXML, batteryInfo), "BatteryPerformance");
        }

        [LogAspect]
        public bool IsThink()
        {
            BatteryBusiness business = new BatteryBusiness();
            return business.IsThinkPad();
        }

        [LogAspect]
        public SoftwareUpdatesInfo GetSoftwareUpdateInfo()
        {
            SoftwareUpdateBusiness business = new SoftwareUpdateBusiness();
            SoftwareUpdatesInfo output = business.GetInformation();
            if (business.IsValid()) {
                StaticFields.UpdateAlert(business.GetMainAlert(StaticFields.AlertsXML, output), "SoftwareUpdatePerformance");
            }
            else
            {
                StaticFields.UpdateAlert(null, "SoftwareUpdatePerformance");
            }
            return output;
        }

        [LogAspect]
        public bool ServiceRunning() {
            return true;
        }

        [LogAspect]
        public InitialValuesInfo GetInitialData() {
            Actions common = new Actions();
            try
            {
                common.checkIfAppDataFilesExist();
                Logger.getInstance().info("Check if first time");
                common.checkIfFirstTime();
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
            }
            InitialValuesInfo tmp = null;
            try
            {
                StaticFields.ClearMainAlerts();
                StaticFields.AlertsXML = AlertFileWriter.GetAlertList();
                tmp = StaticFields.InitialValues;
                tmp.ListAlertsXML = StaticFields.AlertsXML;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
            }
            common.RemoveDisabledAlertsFromXml();
            return tmp;
        }

        [LogAspect]
        public LargeEnterpriseInfo GetLargeEnterpriseData() {
            return GetLargeEnterpriseData("");
        }

        [LogAspect]
        public LargeEnterpriseInfo GetLargeEnterpriseData(string culture)
        {
            LargeEnterpriseInfo largeEnterprise = null;
            try
            {
                LargeEnterpriseBusiness business = new LargeEnterpriseBusiness(culture);
                largeEnterprise = business.GetInformation();
                if (largeEnterprise != null)
                {
                    new Actions().checkIfAppDataFilesExist();
                    business.UpdateDisabledAlerts(largeEnterprise);
                    long mask = 1L << 28;
                    if ((largeEnterprise.customFlags & mask) == mask)
                    {
                        largeEnterprise.customFlags = largeEnterprise.customFlags ^ mask;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
            }

            return largeEnterprise;
        }

        [LogAspect]
        public RecoveryMediaInfo GetRecoveryMediaData()
        {
            RecoveryMediaBusiness business = new RecoveryMediaBusiness();
            RecoveryMediaInfo output = business.GetInformation();
            if (business.IsValid()) {
                StaticFields.UpdateAlert(business.GetMainAlert(StaticFields.AlertsXML, output), "RecoveryMediaPerformance");
            }
            else
            {
                StaticFields.UpdateAlert(null, "RecoveryMediaPerformance");
            }
            return output;
        }

        [LogAspect]
        public void ShowProperties(string PathShare) {
            Actions.ShowProperties(PathShare);
        }

        [LogAspect]
        public void SaveClickData(string clickdataJSON) {
            ClickDataInfo clickdata = JsonConvert.DeserializeObject<ClickDataInfo>(clickdataJSON);
            ClickDataBusiness business = new ClickDataBusiness();
            business.Save(clickdata);
        }

        [LogAspect]
        public SettingsInfo GetSettingsInformation()
        {
            SettingsBusiness business = new SettingsBusiness();
            SettingsInfo settings = business.GetInformation();

            return settings;
        }
    }
}
