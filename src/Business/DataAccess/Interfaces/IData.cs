using System.Collections.Generic;
using Entity;

namespace Business.DataAccess.Interfaces
{
    /// <summary>
    /// A data-access object: reads one kind of information from where the machine or the program
    /// keeps it. Each business class has its own interface below.
    /// </summary>
    public interface IData<TInfo>
    {
        TInfo Read();
    }

    public interface IStorageDeviceData : IData<List<StorageDeviceInfo>> { }

    public interface IMemoryData : IData<MemoryInfo> { }

    public interface IBackupData : IData<BackupInfo> { }

    public interface IBatteryData : IData<List<BatteryInfo>> { }

    public interface ISoftwareUpdateData : IData<SoftwareUpdatesInfo> { }

    public interface IRecoveryMediaData : IData<RecoveryMediaInfo> { }

    public interface IFileAndPrintersData : IData<List<SharedObjectInfo>> { }

    public interface IUserSettingsData : IData<UserSettingsInfo> { }

    public interface ISettingsData : IData<SettingsInfo> { }

    public interface IInitialValuesData : IData<InitialValuesInfo> { }

    public interface ILargeEnterpriseData : IData<LargeEnterpriseInfo>
    {
        /// <summary>Picks LargeEnterprise.&lt;culture&gt;.xml over LargeEnterprise.xml when it is there.</summary>
        string Culture { get; set; }
    }

    public interface IPasswordData : IData<List<PasswordInfo>> { }

    public interface IInternetConnectionData : IData<List<InternetConnection>> { }

    public interface IFirewallData : IData<List<FirewallInfo>> { }

    public interface IAntiVirusData : IData<List<AntiVirus>> { }

    public interface IFingerprintData : IData<FingerprintInfo> { }

    public interface IWarrantyData : IData<WarrantyInfo>
    {
        /// <summary>Ask the support web service even when the warranty is cached.</summary>
        bool Refresh { get; set; }
    }

    public interface IProductRegistrationData : IData<ProductRegistrationInfo>
    {
        /// <summary>Ask the support web service even when the registration is cached.</summary>
        bool Refresh { get; set; }
    }

    public interface IConfigurationHistoryData : IData<ConfigurationHistoryInfo>
    {
        /// <summary>
        /// Every entry of the history, oldest first. A snapshot is taken first when there is none
        /// of today yet, or always when forced.
        /// </summary>
        List<ConfigurationChangeInfo> History(bool forced);
    }

    public interface IDeviceManagerData : IData<List<DeviceManagerInfo>> { }

    public interface IPredictiveData : IData<PredictiveInfo> { }

    /// <summary>The diagnostics engine: its catalogue (Read), its runs and their results.</summary>
    public interface IDiagData : IData<List<DiagnosticModule>>
    {
        /// <summary>Starts a run of the tests the tokens select: a hardware scan or another run.</summary>
        System.Diagnostics.Process Run(bool hardwareScan, string tokens);

        /// <summary>The results of the last hardware scan or of the last other run.</summary>
        List<DiagnosticTest> Results(bool hardwareScan);
    }
}
