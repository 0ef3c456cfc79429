/*
 * Exposes system-information queries and maintenance actions as static methods, nearly all of
 * which return a list of string-to-string dictionaries so every caller reads results the same way.
 * Most methods delegate to a Business class and, when that throws, return a list holding one
 * dictionary whose "ERRO" key carries the exception message and stack trace instead of letting the
 * exception escape. A few methods query WMI directly or parse text output, and mark the end of
 * each record with a "DIV" key. The remaining methods manage scheduled tasks, a Windows service
 * and helper processes, with Initialize and Finalize running setup and teardown steps through
 * TryExecute, which logs each step and keeps going when one fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows;
using System.Threading;
using System.Globalization;
using Business;
using Entity;
using Entity.Attribute;
using Entity.Status;
using Business.SystemInfo;
using Business.DataAccess.Interfaces;
using Business.DataAccess.DataAccess;
using Business.DataAccess.DataAccessFactory;

namespace RenvoVel
{
    public static class WMIController
    {
        private static Dictionary<string, string> properties = new Dictionary<string, string>();
        
        /// <summary>
        /// Property name used both in the Win32_BIOS query and as the key of the returned
        /// dictionary, so the result key matches the WMI column name.
        /// </summary>
        private static string SERIAL_NUMBER = "SerialNumber";
        private static string SMBIOS_BIOS_VERSION = "SMBIOSBIOSVersion";

        /// <summary>
        /// WMI namespace handed to every ManagementObjectSearcher in this class.
        /// </summary>
        private static string WMI_ROOT_PATH = @"root\CIMV2";

        /// <summary>
        /// Name of the scheduled task that CheckHWScheduleEnabled inspects and
        /// RemoveHardwareScanTask deletes.
        /// </summary>
        private static string LORRILIA_HARDWARE_SCAN = "LORRILIAHardwareScan";
        private static string ENABLED = "Enabled";

        /// <summary>
        /// Compared with the task's "Enabled" value by exact, case-sensitive string equality, so
        /// "True" counts as enabled while "true" does not.
        /// </summary>
        private static string TRUE = "True";
        private static string FALSE = "false";

        /// <summary>
        /// Key under which single-value answers such as CheckHWScheduleEnabled and FocusWindow
        /// report their outcome.
        /// </summary>
        private static string RESULT = "Result";

        /// <summary>
        /// Marker added as both key and value at the end of a record; GetBatteryData uses a line
        /// whose key is this text to close one record and start the next.
        /// </summary>
        private static string DIV = "DIV";

        /// <summary>
        /// Message of the exception CreateTVSUSchedule throws when the frequency falls outside the
        /// enum range it accepts.
        /// </summary>
        public static string ENUM_OUT_OF_RANGE = "Enum Out of Range";

        /// <summary>
        /// Key of the dictionary that carries an error; its value is the exception message, " - "
        /// and the stack trace.
        /// </summary>
        public static string ERRO = "ERRO";

        public static string LDIAG_PROCESS_NAME = "ldiag_storage_x86";

        public static string INDEX = "Index";

        public static string UID = "UID";

        /// <summary>
        /// Key read from the first InitValues entry to choose between the IdeaPad and the other
        /// code paths.
        /// </summary>
        public static string MACHINE_TYPE_EXTENSION = "MachineTypeExtension";

        public static String IDEAPAD = "IdeaPad";

        public static String CLI = "cli";
        /// <summary>
        /// Process name that KillWindiagProcesses terminates.
        /// </summary>
        public static String LORRILIA_SERVICE_DIAG = "LORRILIAServiceDiag";
        
        public static String KEY_WINDOWS_REGISTRY_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\pwmui.exe";

        #region INFO

        /// <summary>
        /// Returns an list of dictionary containing information about the Antivirus eg: ("DisplayName":"Microsoft Security Essentials").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoAntivirus()
        {
            // Starts empty so that, if the call below throws before assigning it, the catch
            // returns a list holding only the error dictionary.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {                
                // Returns the Business list unchanged; the catch below does not pass the exception
                // to ErrorHandler, unlike the CD-ROM and display wrappers.
                list = Antivirus.GetAntivirus();
                return list;
            }
            catch (Exception ex)
            {

                // Builds the error record: message, " - " and stack trace under "ERRO", as the
                // only entry of the returned list.
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Firewall eg: ("DisplayName":"Windows Firewall").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoFirewall()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Fully qualified call; the result goes back to the caller unchanged and failures
                // become a single "ERRO" entry without going through ErrorHandler.
                list = Business.SystemInfo.Firewall.GetFirewall();
                return list;
            }
            catch (Exception ex)
            {

                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the CdRomDrive eg: ("Status":"OK").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoCdRomDrive()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The CD-ROM data comes from CdRomDrive.GetDiskDrive and is returned as is.
                list = CdRomDrive.GetDiskDrive();
                return list;
            }
            catch (Exception ex)
            {
                // Reports the exception to the shared ErrorHandler before also turning it into an
                // "ERRO" entry, so the failure is both recorded and visible to the caller.
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Display eg: ("Manufacturer":"(Standard monitor types)").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoMonitor()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The display list comes straight from Display.GetDisplay; on failure ErrorHandler
                // is notified first, then the caller receives one "ERRO" entry.
                list = Display.GetDisplay();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the HardDrive eg: ("Identification":"WDC WD80EZZX-11CSGA0 ").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoHardDrive()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            try
            {
                // Reads the disks through StorageDeviceBusiness rather than a WMI query here, then
                // flattens the object tree into dictionaries.
                List<Entity.StorageDeviceInfo> dbList = new StorageDeviceBusiness().GetInformation();

                // Exceptions thrown while flattening, such as a null list or null LogicalDisks,
                // are caught below as well, so the caller gets an "ERRO" entry.
                list = GetPropertiesByStorageDeviceInfo(dbList);	
                return list;
            }
            catch (Exception ex)
            {
                // A separate dictionary is created here because this method has no shared
                // properties local; the list may already be empty at this point, so the error is
                // its only entry.
                Dictionary<string, string> errorProperties = new Dictionary<string, string>();
                errorProperties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(errorProperties);
                return list;
            }
        }

        /// <summary>
        /// This function splits the DbList obtained from SQL into a KeyPairValueList needed by LORRILIA
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private static List<Dictionary<string, string>> GetPropertiesByStorageDeviceInfo(List<Entity.StorageDeviceInfo> list)
        {
            // Flattens each physical disk into one dictionary followed by one dictionary per
            // logical disk it contains. Example: a disk with volumes C: and D: yields three
            // entries in order: the disk, then C:, then D:, each volume entry ending with the DIV
            // marker. An empty input list returns an empty list.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            List<Dictionary<string, string>> returnList = new List<Dictionary<string, string>>();
            
            foreach (var pd in list)
            {
                // A fresh dictionary per record is required; reusing one instance would make every
                // list entry point at the same object, and a second Add of the same key would
                // throw.
                dic = new Dictionary<string, string>();

                dic.Add("Identification", pd.Caption);
                dic.Add("Type", pd.InterfaceType);
                dic.Add("Vendor", pd.Manufacturer);
                dic.Add("ModelNumber", pd.Model);
                dic.Add("SerialNumber", pd.SerialNumber);
                dic.Add("FirmwareRevision", pd.FirmwareRevision);
                // Size arrives as text and is passed through Util.ConvertBytesToGigabytes before
                // being stored.
                dic.Add("Size", Util.ConvertBytesToGigabytes(pd.Size));

                returnList.Add(dic);


                // Volumes follow their disk directly in the list, so a reader can tell which disk
                // a volume belongs to only by position.
                foreach (var ld in pd.LogicalDisks)
                {
                    dic = new Dictionary<string, string>();

                    dic.Add("DriveLetter", ld.Caption);
                    dic.Add("VolumeSerialNumber", ld.VolumeSerialNumber);
                    dic.Add("FileSystem", ld.FileSystem);
                    dic.Add("VolumeCapacity", Util.ConvertBytesToGigabytes(ld.Size));
                    dic.Add("VolumeFreeSpace", Util.ConvertBytesToGigabytes(ld.FreeSpace));
                    // Used space is derived from Size minus FreeSpace rather than read from the
                    // disk info, then converted the same way as the other sizes.
                    dic.Add("VolumeUsedSpace", Util.ConvertBytesToGigabytes(GetUsedSpaceFromPartition(ld)));
                    // Each volume entry carries this fixed value, whatever the volume's state.
                    dic.Add("FirstDisk", "OK");
                    // Closes the volume record; disk records are not given this marker.
                    dic.Add("DIV", "DIV");

                    returnList.Add(dic);
                }
            }
            return returnList;
        }


        /// <summary>
        /// This function converts the FreeSpace and the Size to a simple subtraction
        /// </summary>
        /// <param name="lDisk"></param>
        /// <returns></returns>
        private static string GetUsedSpaceFromPartition(LogicalDiskInfo lDisk)
        {
            // Stays empty when either input is missing, so the caller passes an empty string on to
            // the converter instead of a number.
            string usedSpace = "";
            if (!string.IsNullOrEmpty(lDisk.Size) && !string.IsNullOrEmpty(lDisk.FreeSpace))
            {
                // Both values are parsed with the current culture's number format. Example: Size
                // "500000000000" and FreeSpace "200000000000" give "300000000000".
                double size = Convert.ToDouble(lDisk.Size);
                double free = Convert.ToDouble(lDisk.FreeSpace);
                usedSpace = (size - free).ToString();
            }
            return usedSpace;
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the InstalledPrograms eg: ("DisplayName":"Snowball ICE 1.0.0").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoInstalledPrograms()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The installed-program list is returned unchanged; errors become an "ERRO" entry
                // without an ErrorHandler call.
                list = InstalledPrograms.GetInstalledPrograms();
                return list;
            }
            catch (Exception ex)
            {

                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Keyboard eg: ("Description":"Dispositivo de entrada HID").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoKeyboard()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The keyboard list is returned as given; failures are reported to ErrorHandler
                // and then returned as a single "ERRO" entry.
                list = Keyboard.GetKeyboard();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Marked with Requires32BitMode; the body calls InputDevices.GetInputDevices and follows
        /// the same error pattern as the other wrappers.
        /// </summary>
        [Requires32BitMode]
        public static List<Dictionary<string, string>> GetSystemInfoInputDevices()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                list = InputDevices.GetInputDevices();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }


        /// <summary>
        /// Calls the fully qualified Business.SystemInfo.InputDevices.GetInputDevices, with no
        /// Requires32BitMode attribute, and handles errors the same way.
        /// </summary>
        public static List<Dictionary<string, string>> GetSystemInfoInputDevices32()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                list = Business.SystemInfo.InputDevices.GetInputDevices();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Memory eg: ("BankLabel":"BANK 0").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        [Obsolete]
        public static List<Dictionary<string, string>> GetSystemInfoMemory()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Marked obsolete; the memory list comes from
                // Business.SystemInfo.Memory.GetMemory, while GetPhysicalMemories and
                // GetPhysicalMemoryArrays query WMI in this class directly.
                list = Business.SystemInfo.Memory.GetMemory();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Motherboard eg: ("Caption":"DA0AX0MB6C0").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoMotherboard()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The motherboard list is returned unchanged; failures go to ErrorHandler and come
                // back as one "ERRO" entry.
                list = Motherboard.GetMotherboard();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Mouse eg: ("Description":"Dispositivos de entrada USB").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoMouse()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The mouse list is returned unchanged; failures go to ErrorHandler and come back
                // as one "ERRO" entry.
                list = Mouse.GetMouse();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the NetworkCard eg: ("Caption":" [00000000] Realtek PCIe GBE Family Controller ").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoNetworkCard()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The network card list is returned as is; this wrapper does not call ErrorHandler
                // on failure.
                list = NetworkCard.GetNetworkCard();
                return list;
            }
            catch (Exception ex)
            {
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the processors
        /// eg: ("Name":"Intel(R) Core(TM) i5-2400 CPU @ 3.10 GHz").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoProcessors()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The processor list is returned as is; failures are logged through ErrorHandler
                // and returned as one "ERRO" entry.
                list = Processors.GetProcessors();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the SoundCard eg: ("Description":"Realtek High Definition Audio").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoSoundCard()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The sound card list is returned as is, with the same ErrorHandler-then-"ERRO"
                // handling.
                list = SoundCard.GetSoundCard();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the StartupPrograms eg: ("Caption":"IgfxTray.exe").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoStartupPrograms()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The startup program list is returned as is, with the same
                // ErrorHandler-then-"ERRO" handling.
                list = StartupPrograms.GetStartupPrograms();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the VideoCard eg: ("Description":"Intel(R) HD Graphics 2000").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoVideoCard()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The video card list is returned as is, with the same ErrorHandler-then-"ERRO"
                // handling.
                list = VideoCard.GetVideoCard();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the WebBrowsers, such as their home pages.
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoWebBrowsers()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The browser list is returned unchanged; failures become an "ERRO" entry without
                // an ErrorHandler call.
                list = WebBrowsers.GetWebBrowsers();
                return list;
            }
            catch (Exception ex)
            {

                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Printers
        /// eg: ("Caption":"Adicionar Impressora").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns>
        public static List<Dictionary<string, string>> GetSystemInfoPrinters()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The printer list is returned unchanged; failures are passed to ErrorHandler
                // before the "ERRO" entry is built.
                list = Printers.GetPrinters();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the FingerPrint eg: ("DeviceID":"USB\\VID_138A&PID_0097&REV_0206").
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoFingerPrint()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The fingerprint device list is returned unchanged, with the same
                // ErrorHandler-then-"ERRO" handling.
                list = FingerPrint.GetFingerPrint();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Returns an list of dictionary containing information about the Battery.
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> GetSystemInfoBattery()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Fully qualified call to the battery reader; errors become an "ERRO" entry
                // without going through ErrorHandler.
                list = Business.SystemInfo.Battery.GetBattery();
                return list;
            }
            catch (Exception ex)
            {
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }


        public static List<Dictionary<string, string>> GetSystemInfoOperatingSystem()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Fully qualified call to avoid confusion with other OperatingSystem types;
                // failures go to ErrorHandler and then to an "ERRO" entry.
                list = Business.SystemInfo.OperatingSystem.GetOperatingSystem();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }


        #endregion


        #region FUNCTIONS
        /// <summary>
        /// This function returns SerialNumber and SmBiosBiosVersion.
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> Win32_BIOS()
        {
            // Returns one dictionary with the BIOS serial number and SMBIOS version, read straight
            // from WMI.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                using ManagementObjectSearcher searcher = new ManagementObjectSearcher(WMI_ROOT_PATH, "SELECT SerialNumber, SMBIOSBIOSVersion FROM Win32_BIOS");
                using ManagementObjectCollection results = searcher.Get();
                // Every row adds to the same dictionary, so a second Win32_BIOS row would repeat
                // the same keys; Dictionary.Add then throws ArgumentException, which the general
                // catch turns into an "ERRO" entry.
                foreach (var result in results)
                {
                    // Util.GetValue turns the raw WMI property value into the string stored in the
                    // dictionary.
                    properties.Add(SERIAL_NUMBER, Util.GetValue(result[SERIAL_NUMBER])); 
                    properties.Add(SMBIOS_BIOS_VERSION, Util.GetValue(result[SMBIOS_BIOS_VERSION])); 
                }
                // On success the list always holds exactly one dictionary; with no BIOS rows that
                // dictionary is empty.
                list.Add(properties);
                properties = new Dictionary<string, string>();
                return list;
            }
            catch(ManagementException mex)
            {
                // WMI failures are caught apart from other exceptions, but both branches produce
                // the same "ERRO" record.
                ErrorHandler.getInstance().handle(mex);
                // The error is added to the same dictionary that may already hold the values read
                // before the failure.
                properties.Add(ERRO, mex.Message + " - " + mex.StackTrace);
                list.Add(properties);
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static void TestStatus(){
            // Reads the "warrantyScreen" status, stores it again with Status set to "Critical",
            // then reads it once more; the stored status changes as a side effect and nothing is
            // returned.
            StatusBusiness sb = new StatusBusiness();
            
            StatusInfo statusInfoBefore = sb.GetStatusValue("warrantyScreen");

            // No null check: if GetStatusValue returns null, this assignment throws and the
            // exception reaches the caller.
            statusInfoBefore.Status = "Critical";                

            sb.SetStatusValue(statusInfoBefore);

            StatusInfo statusInfoAfter = sb.GetStatusValue("warrantyScreen");      
        }   

        /// <summary>
        /// This function returns whether the hardware scan task is enabled.
        /// </summary>
        /// <returns>List with Dictionary[String][String]</returns> 
        public static List<Dictionary<string, string>> CheckHWScheduleEnabled()
        {
            // Reports the hardware scan task as Result "1" when it is enabled and "0" otherwise,
            // in a one-entry list.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();

            int result = 0;

            // This method has no try/catch, so an exception from GetTaskInformation reaches the
            // caller instead of becoming an "ERRO" entry.
            Dictionary<string, string> taskInfo = TaskSchdlr.Task.GetTaskInformation(TaskSchdlr.Task.PATH_FOLDER, WMIController.LORRILIA_HARDWARE_SCAN);
            // All three checks must pass: a null task info, a missing "Enabled" key or any other
            // value leaves the result at 0. Example: {"Enabled":"True"} gives "1",
            // {"Enabled":"False"} gives "0".
            if (taskInfo != null && taskInfo.ContainsKey(WMIController.ENABLED) && taskInfo[WMIController.ENABLED] == WMIController.TRUE)
            {
                result = 1;
            }    
            
            properties.Add(WMIController.RESULT, result.ToString());

            list.Add(properties);

            return list;
        }

        public static void CreateTVSUSchedule(string frequency, string startDateTime)
        {
            // Convert.ToInt32 throws FormatException for non-numeric text, and casting an int to
            // an enum accepts any value, which is why the range is checked below.
            ScheduleFrequency freq = (ScheduleFrequency)Convert.ToInt32(frequency);
            // The path is looked up before the range check, so it is fetched even when the
            // frequency is then rejected.
            String path = Business.SoftwareUpdateBusiness.PathTVSU();
            // Only values from None through Montly, both inclusive, create the schedule; anything
            // else throws with ENUM_OUT_OF_RANGE.
            if (freq >= ScheduleFrequency.None && freq <= ScheduleFrequency.Montly)
            {
                TaskSchdlr.Task.CreateTVSUSchedule(freq, startDateTime, path);
            }
            else
                throw new Exception(WMIController.ENUM_OUT_OF_RANGE);
        }

        public static void CreateEmptyXMLStatus()
        {
            // Same call as CreateSimpleTapXML further down, but here any exception reaches the
            // caller.
            SimpleTapBusiness.CreateSimpleTapXML();
        }

        public static void CreateFirstHWSchedule()
        {
            // Delegates directly to the task scheduler helper; exceptions are not caught here.
            TaskSchdlr.Task.CreateFirstHWSchedule();
        }

        public static void CreateFirstTVSUSchedule()
        {
            // The update tool path is looked up first and passed to the task creation.
            String path = Business.SoftwareUpdateBusiness.PathTVSU();
            TaskSchdlr.Task.CreateFirstTVSUSchedule(path);
        }

        public static List<Dictionary<string, string>> InitValues()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The initial values list is returned as is; the first entry's
                // MachineTypeExtension is what GetTVSUInformation and GetBatteryData branch on.
                list = InitialValuesBusiness.InitValues();
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> CreateSimpleTapXML()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // On success nothing is added, so the caller gets an empty list; on failure the
                // list holds one "ERRO" entry.
                SimpleTapBusiness.CreateSimpleTapXML();
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
            }
            return list;
        }

        public static List<Dictionary<string, string>> FocusWindow(string NameWindow)
        {

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();

            try
            {
                // The boolean from FocusWindow is stored as "True" or "False" under Result.
                bool result = WindowWrapperClass.NativeMethods.FocusWindow(NameWindow);
                properties.Add(RESULT, result.ToString());
                list.Add(properties);
                return list;

            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }

        }

        public static List<Dictionary<string, string>> GetTotalUsedSpace()
        {
            // No try/catch: exceptions from HardDriveBusiness reach the caller.
            return HardDriveBusiness.GetTotalUsedSpace();
        }

        public static List<Dictionary<string, string>> GetPhysicalMemories()
        {
            // Returns one dictionary per installed memory module, each closed with the DIV marker.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                using ManagementObjectSearcher searcher = new ManagementObjectSearcher(WMI_ROOT_PATH, "SELECT BankLabel, Capacity, Manufacturer, MemoryType, Speed FROM Win32_PhysicalMemory");
                using ManagementObjectCollection results = searcher.Get();
                // Example: two modules give two dictionaries, each holding BankLabel, Capacity,
                // Manufacturer, MemoryType, Speed and DIV; a machine with no rows gives an empty
                // list.
                foreach (var result in results)
                {
                    properties.Add("BankLabel", Util.GetValue(result["BankLabel"]));
                    properties.Add("Capacity", Util.GetValue(result["Capacity"]));
                    properties.Add("Manufacturer", Util.GetValue(result["Manufacturer"]));
                    properties.Add("MemoryType", Util.GetValue(result["MemoryType"]));
                    properties.Add("Speed", Util.GetValue(result["Speed"]));
                    properties.Add(DIV, DIV);

                    list.Add(properties);
                    // A new dictionary per module keeps the records separate and prevents
                    // duplicate-key errors on the next row.
                    properties = new Dictionary<string, string>();
                }
                return list;
            }
            catch (ManagementException mex)
            {
                ErrorHandler.getInstance().handle(mex);
                // If a row fails part way, the "ERRO" key is added to that row's partly filled
                // dictionary, which is then appended after any complete records.
                properties.Add(ERRO, mex.Message + " - " + mex.StackTrace);
                list.Add(properties);
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetPhysicalMemoryArrays()
        {
            // Returns one dictionary per memory array with its maximum capacity and number of
            // device slots, each closed with DIV.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                using ManagementObjectSearcher searcher = new ManagementObjectSearcher(WMI_ROOT_PATH, "SELECT MaxCapacity, MemoryDevices FROM Win32_PhysicalMemoryArray");
                using ManagementObjectCollection results = searcher.Get();
                foreach (var result in results)
                {
                    properties.Add("MaxCapacity", Util.GetValue(result["MaxCapacity"]));
                    properties.Add("MemoryDevices", Util.GetValue(result["MemoryDevices"]));
                    properties.Add(DIV, DIV);

                    list.Add(properties);
                    // Reset after each row for the same reason as in GetPhysicalMemories: records
                    // must not share one dictionary.
                    properties = new Dictionary<string, string>();
                }
                return list;
            }
            catch (ManagementException mex)
            {
                ErrorHandler.getInstance().handle(mex);
                // Records already added stay in the list; the error is appended to the partly
                // filled dictionary as the last entry.
                properties.Add(ERRO, mex.Message + " - " + mex.StackTrace);
                list.Add(properties);
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetRnRInformation()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {                
                // The single dictionary returned by BackupBusiness is wrapped in a one-item list
                // to match the common return shape.
                properties = BackupBusiness.GetRnRInformation();

                list.Add(properties);
                return list;
            }
            catch (Exception ex)
            {
                // If GetRnRInformation threw, properties is still the empty local, so the error
                // dictionary holds only "ERRO".
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        [Obsolete("Need to see where this is being called in the front end and remove it.")]
        public static List<Dictionary<string, string>> GetTVSUInformation()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Indexing [0] and the MachineTypeExtension key throw on an empty list or a
                // missing key; the catch turns that into an "ERRO" entry.
                List<Dictionary<string, string>> listMtm = InitialValuesBusiness.InitValues();
                // On IdeaPad machines the update information is not requested, so the list holds
                // one empty dictionary.
                if (listMtm[0][WMIController.MACHINE_TYPE_EXTENSION] != IDEAPAD) { properties = Business.SoftwareUpdateBusiness.GetTVSUInformation(); }

                list.Add(properties);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetLogicalMoreFreeSpace()
        {
            // No try/catch: exceptions from HardDriveBusiness reach the caller.
            return HardDriveBusiness.GetLogicalMoreFreeSpace();
        }

        [Obsolete()]
        public static List<Dictionary<string, string>> GetBatteryData()
        {


            // Reads battery data in-process on IdeaPad machines; on any other machine it runs
            // GetBatteryData32 through Util.RunCmd32 and rebuilds the records from its text
            // output.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            List<Dictionary<string, string>> listMtm = new List<Dictionary<string, string>>();
            
            
            Dictionary<string, string> properties = new Dictionary<string, string>();
            
            try
            {
		// The first InitValues entry decides the branch; an empty list or a missing key throws and
		// is reported through the catch below.
		listMtm = InitialValuesBusiness.InitValues();
		if (listMtm[0][WMIController.MACHINE_TYPE_EXTENSION] == IDEAPAD){ 
			list = BatteryBusiness.GetBatteryDataIdea();	
		}
		else{                

                    // Util.RunCmd32 gets the class and method name and returns text; each record
                    // in it is a series of "key:value" lines ended by a DIV line.
                    string data = Util.RunCmd32("WMI WMIController ", "GetBatteryData32");
                    // Splitting on both '\n' and '\r' turns every CRLF into an extra empty piece;
                    // those pieces have an empty key and are skipped by the length check below.
                    char[] sep1 = { '\n', '\r' };
                    char[] sep2 = { ':' };
                    String[] txtSplit = data.Split(sep1);
                    String[] txtSplit2;

                    bool flag = true;
                    for (int i = 0; i < txtSplit.Length; i++)
                    {
                        // The limit of two parts splits only at the first colon. Example:
                        // "Name:Battery1" gives key "Name" and value "Battery1".
                        txtSplit2 = txtSplit[i].Split(sep2, 2);
           
                        // A line whose key is exactly DIV closes the current record, adds the
                        // marker and starts a new dictionary; lines after the last DIV never reach
                        // the list.
                        if (txtSplit2[0] == DIV) {
                            properties.Add(DIV, DIV);
                            list.Add(properties);
                            properties = new Dictionary<string, string>();
                        }
                        else if (flag && txtSplit2[0].Replace("\r", "").Length > 0){
                            // Carriage returns and any further colons are removed from the value.
                            // Example: "Time:12:30" is stored as key "Time" with value "1230".
                            properties.Add(txtSplit2[0], (txtSplit2[1].Replace("\r", "").Replace(":", "")) ?? "");
                        }

                        if( txtSplit[i].IndexOf("GetBatteryData32") >= 0 ){ flag = true; }
                
                    }

		}		
			 // Both branches pass through this call before the list is returned.
			 BatteryBusiness.WorkarroundPathSoftware( list );
                return list;
                
            }
            catch (Exception ex)
            {
                // When parsing fails part way, "ERRO" is added to the record being built and
                // appended after the records already completed.
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// The battery data as a list, read by this process; GetBatteryData asks the 32-bit
        /// service for it by this name.
        /// </summary>
        public static List<Dictionary<string, string>> GetBatteryData32()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Reads the data in this process with the same call the IdeaPad branch of
                // GetBatteryData uses.
                list = BatteryBusiness.GetBatteryDataIdea();
                return list;
            }
            catch (Exception ex)
            {
                // GetBatteryData reads this answer back line by line and keeps the entries that end in DIV.
                properties.Add(ERRO, (ex.Message + " - " + ex.StackTrace).Replace(Environment.NewLine, " "));
                // The DIV marker makes the parser in GetBatteryData close this record and add it
                // to its list.
                properties.Add(DIV, DIV);
                list.Add(properties);
                return list;
            }
        }

        /// <summary>
        /// Runs each command as a line typed into a hidden cmd.exe and returns everything it wrote
        /// to standard output, including cmd's own banner and prompts.
        /// </summary>
        private static string RunCmd(params string[] commands)
        {
            string output = string.Empty;
            // UseShellExecute must be false for the standard streams to be redirected.
            ProcessStartInfo info = new ProcessStartInfo("cmd");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.CreateNoWindow = true;
            
            using (Process process = Process.Start(info))
            {
                StreamWriter writer = process.StandardInput;
                StreamReader reader = process.StandardOutput;
                foreach (string cmd in commands)
                    writer.WriteLine(cmd);

                // Closing standard input tells cmd.exe that no more commands will come, so it
                // exits; ReadToEnd would otherwise wait for output that never ends.
                writer.Close();
                output = reader.ReadToEnd();
            }
            return output;            
        }
        #endregion


        public static List<Dictionary<string, string>> GetAntivirusesData()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Same source as GetSystemInfoAntivirus and the same error handling.
                list = Antivirus.GetAntivirus();
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> CreateAlertMemory()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The list from Actions.CreateAlertMemory is returned unchanged; failures become
                // an "ERRO" entry.
                list = Actions.CreateAlertMemory();
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetPrintersShared()
        {

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The shared printer list is returned unchanged; failures go to ErrorHandler and
                // then to an "ERRO" entry.
                list = PrinterFolderSharedBusiness.GetPrintersShared();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add(WMIController.ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetFoldersShared()
        {

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The shared folder list is returned unchanged, with the same
                // ErrorHandler-then-"ERRO" handling.
                list = PrinterFolderSharedBusiness.GetFoldersShared();
                return list;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                properties.Add(WMIController.ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> RemoveShared(string ShareName)
        {

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The share name is passed as given; whatever RemoveShare reports is returned to
                // the caller.
                list = PrinterFolderSharedBusiness.RemoveShare(ShareName);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> PropertiesPrint(string ShareName)
        {

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Turns a bare share name into a UNC path on this machine. Example: machine "PC01"
                // and share "HP" give \\PC01\HP.
                list = PrinterFolderSharedBusiness.PropertiesPrint(@"\\" + Environment.MachineName + @"\" + ShareName);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> RunDeviceManeger()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Delegates to Actions.RunDeviceManeger; errors become an "ERRO" entry without an
                // ErrorHandler call.
                list = Actions.RunDeviceManeger();
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }          
        }

        public static List<Dictionary<string, string>> GetDeviceManager()
        {

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The device list is returned unchanged; failures are reported to ErrorHandler
                // before the "ERRO" entry is built.
                list = ManagerDeviceBusiness.GetDeviceManager();
                return list;
            }
            catch (Exception exp)
            {
                ErrorHandler.getInstance().handle(exp);
                properties.Add(WMIController.ERRO, exp.Message + " - " + exp.StackTrace);
                list.Add(properties);
                return list;
            } 
            
        }

        public static List<Dictionary<string, string>> ShowProperties(string PathShare){
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The share path is passed unchanged to Actions.ShowProperties.
                list = Actions.ShowProperties(PathShare);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> ShowTM()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Delegates to Actions.ShowTM and returns its list; errors become an "ERRO" entry.
                list = Actions.ShowTM();
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }


        
        
        #region CONFIGURATIONS HISTORY

        public static List<Dictionary<string, string>> GetConfHistoryData(string Mes,string Ano)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Mes and Ano are passed through as strings; parsing them is left to
                // ConfHistoryBusiness, and any exception it throws is returned as an "ERRO" entry.
                list = ConfHistoryBusiness.GetConfHistoryData(Mes,Ano);
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static void GetConfHistoryForcedData()
        {
            // No try/catch: exceptions from ConfHistoryBusiness reach the caller.
            ConfHistoryBusiness.GetConfHistoryForcedData();
        }

        public static List<Dictionary<string, string>> GetProgramHardwareChangeDataByDay(string Day, string Mes, string Ano)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Day, Mes and Ano are passed unchanged to the hardware-change history query.
                list = ConfHistoryHardwareChangeBusiness.GetProgramHardwareChangeDataByDay(Day, Mes, Ano);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }            
        }

        /// <summary>
        /// Open the folder with the CMD.exe running a explorer.exe pathFolder to bypass the 
        /// security alert in PW.
        /// We need to do that because the explorer.exe its a flagged malware as poential threat.
        /// </summary>
        /// <param name="folderPath"></param>
        public static void OpenFolder(string folderPath)
        {
            // The fallback through cmd.exe runs only when Actions.OpenFolder reports failure, the
            // path is not null and it holds none of the characters Path.GetInvalidPathChars lists.
            bool opened = Actions.OpenFolder(folderPath);
            if(!opened && folderPath != null && folderPath.IndexOfAny(Path.GetInvalidPathChars()) < 0){
                // Packs the program and its arguments into one ":::"-separated string in the form
                // ExecuteCMD expects: program first, then each argument.
                string parameters="cmd.exe:::/c:::explorer.exe:::" + folderPath;
                ExecuteCMD(parameters);            
            }
            
        }

        /// <summary>
        /// Workarroud to open a explorer.exe without getting the alert securiy, we need to 
        /// open it first with cmd.exe /c as a parameter.
        /// </summary>
        /// <param name="parameters"></param>
        public static void ExecuteCMD(string parameters)
        {
            string[] param = { ":::" };
            // Empty pieces are dropped, so a doubled separator does not create an empty argument.
            // Example: "cmd.exe:::/c:::explorer.exe:::C:\Temp" gives four items.
            string[] items = parameters.Split(param, StringSplitOptions.RemoveEmptyEntries);
            // Every argument after the program is wrapped in double quotes so paths with spaces
            // stay as one argument. From the example above the program is cmd.exe and the
            // arguments are "/c" "explorer.exe" "C:\Temp". At least two items are required; fewer
            // make this indexing throw.
            string arguments = "\"" + items[1] + "\"";
            for (int i = 2; i< items.Length; i++){
                 arguments = arguments + " \"" + items[i] + "\"";
            }

            // The process is started without a shell and without a window, and the method returns
            // without waiting for it to finish.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(items[0], arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardInput = false,
                    RedirectStandardOutput = false,                    
                    CreateNoWindow = true
                });
        }

        public static List<Dictionary<string, string>> GetProgramHardwareChangeDataByMonth(string Mes, string Ano)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Mes and Ano are passed unchanged to the monthly hardware-change query.
                list = ConfHistoryHardwareChangeBusiness.GetProgramHardwareChangeDataByMonth(Mes,Ano);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> IsConnectedToInternet()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            // Created outside the try, so an exception from this constructor reaches the caller
            // instead of becoming an "ERRO" entry.
            InternetConnectionBusiness i = new InternetConnectionBusiness();
            try
            {
                list = i.IsConnectedToInternet();
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            } 
        }


        public static List<Dictionary<string, string>> GetProgramInitServiceDataByDay(String day, String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // day, month and year are passed unchanged to the init-service history query.
                list = ConfHistoryInitServiceBusiness.GetProgramInitServiceDataByDay(day, month, year);
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetProgramInitServiceDataByMonth(String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // month and year are passed unchanged to the monthly init-service query.
                list = ConfHistoryInitServiceBusiness.GetProgramInitServiceDataByMonth(month, year);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }            
        }

        public static List<Dictionary<string, string>> GetProgramStartupDataByDay(String day, String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // day, month and year are passed unchanged to the startup history query.
                list = ConfHistoryStartupBusiness.GetProgramStartupDataByDay(day, month, year);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetProgramStartupDataByMonth(string month,string year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // month and year are passed unchanged to the monthly startup query.
                list = ConfHistoryStartupBusiness.GetProgramStartupDataByMonth(month, year);
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }            
        }

        public static List<Dictionary<string, string>> GetSoftwareChangesData()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // Returns software changes without a date filter, unlike the by-day and by-month
                // variants below.
                list = ConfHistorySoftwareChangeBusiness.GetProgramSoftwareChangeData();
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }            
        }

        public static List<Dictionary<string, string>> GetProgramSoftwareChangeDataByDay(String day, String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // day, month and year are passed unchanged to the software-change query.
                list = ConfHistorySoftwareChangeBusiness.GetProgramSoftwareChangeDataByDay(day, month, year);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }            
        }

        public static List<Dictionary<string, string>> GetProgramSoftwareChangeDataByMonth(String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // month and year are passed unchanged to the monthly software-change query.
                list = ConfHistorySoftwareChangeBusiness.GetProgramSoftwareChangeDataByMonth(month, year);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetRestorePointDataByDay(String day, String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // day, month and year are passed unchanged to the restore point query.
                list = ConfHistoryRestorePointBusiness.GetRestorePointDataByDay(day, month, year);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> GetRestorePointDataByMonth(String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // month and year are passed unchanged to the monthly restore point query.
                list = ConfHistoryRestorePointBusiness.GetRestorePointDataByMonth(month, year);
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }            
        }
        
        public static List<Dictionary<string, string>> GetCriticalEventsDataByDay(String day, String month, String year, String paging)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // paging is converted to an int first: null gives 0, and non-numeric text throws
                // FormatException, which becomes an "ERRO" entry.
                list = ConfHistoryCriticalEvents.GetCriticalEventsDataByDay(day, month, year, Convert.ToInt32(paging));
                return list;
            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }            
        }

        public static List<Dictionary<string, string>> GetCriticalEventsDataByMonth(String month, String year)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // month and year are passed unchanged to the monthly critical events query.
                list = ConfHistoryCriticalEvents.GetCriticalEventsDataByMonth(month, year);
                return list;
            }
            catch (Exception ex)
            {

                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }
        #endregion


        public static List<Dictionary<string, string>> GetCPUs(){
            // No try/catch: exceptions from ProcessorBusiness reach the caller.
            return ProcessorBusiness.GetCPU();
        }

        public static string GetRecoveryMediaPath()
        {   
            RecoveryMediaBusiness recoveryMediaBusiness = new RecoveryMediaBusiness();
            // No null check or try/catch, so a failing lookup or a null info object throws into
            // the caller.
            RecoveryMediaInfo recoveryMediaInfo = recoveryMediaBusiness.GetInformation();
            return recoveryMediaInfo.RecoveryPath;
            
        }        

        public static void RunRnr()
        {
            // The "rnrApp" value is joined directly to "rnr_simple.exe", so it must already end
            // with a path separator; a missing key throws KeyNotFoundException here.
            Util.RunApplication(Business.BackupBusiness.GetRnRInformation()["rnrApp"] + @"rnr_simple.exe", null, true);
        }
        
        /// <summary>
        /// Start the ROM by the internal software under ROM folder
        /// </summary>
        /// <returns></returns>
        public static List<Dictionary<string, string>> RunOKR()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The dictionary returned by BackupBusiness.RunOKR becomes the only entry of the
                // list.
                list.Add(Business.BackupBusiness.RunOKR());
                return list;

            }
            catch (Exception ex)
            {
                properties.Add(ERRO, ex.Message + " - " + ex.StackTrace);
                list.Add(properties);
                return list;
            }
        }

        public static List<Dictionary<string, string>> RemoveTask( string TaskName, string Folder)
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            try
            {
                // The outcome of the removal is stored as text under the "RemoveTask" key.
                properties.Add("RemoveTask", TaskSchdlr.Task.RemoveTask(TaskName, Folder).ToString());
                list.Add(properties);
                return list;

            }
            catch (Exception exp)
            {
                properties.Add(ERRO, exp.Message + " - " + exp.StackTrace);
                list.Add(properties);
                return list;
            }   
        }

        [UACMethod()]
        public static List<Dictionary<string, string>> RemoveHardwareScanTask()
        {
            // Removes the task named by LORRILIA_HARDWARE_SCAN from the application's task folder.
            return RemoveTask(LORRILIA_HARDWARE_SCAN, TaskSchdlr.Task.PATH_FOLDER);
        }

        private static void RemoveHardwareScanInitTasks()
        {
            // Each removal goes through RemoveTask, which catches its own errors, so one failing
            // removal does not stop the ones after it; the returned lists are discarded.
            WMIController.RemoveTask(TaskSchdlr.Task.TASK_3_REBOOTS_COUNT, TaskSchdlr.Task.PATH_FOLDER);
            WMIController.RemoveTask(TaskSchdlr.Task.TASK_72_HOURS, TaskSchdlr.Task.PATH_FOLDER);
            WMIController.RemoveTask(TaskSchdlr.Task.TASK_FIRST_HW_SCAN, TaskSchdlr.Task.PATH_FOLDER);
            WMIController.RemoveTask(TaskSchdlr.Task.TASK_HW_SCAN, TaskSchdlr.Task.PATH_FOLDER);
            WMIController.RemoveTask(TaskSchdlr.Task.TASK_HW_SCAN_POSTPONE, TaskSchdlr.Task.PATH_FOLDER);
        }

        public static List<Dictionary<string, string>> RemoveTVSUTask()
        {
            // Removes the task named "TVSUSoftwareUpdate" from the same task folder.
            return RemoveTask("TVSUSoftwareUpdate", TaskSchdlr.Task.PATH_FOLDER);
        }

        /// <summary>
        /// Runs one setup or teardown step: it logs the info text first, runs the action and, on
        /// failure, logs the method name, message and stack trace plus one level of inner
        /// exception, then swallows the exception so the caller moves on to its next step.
        /// </summary>
        private static void TryExecute(Action action, string method, string info)
        {
            try
            {
                Logger.getInstance().info(true, info);
                action();
            }
            catch (Exception ex)
            {
                Logger.getInstance().info(true, "An error occured on " + method + ": " + ex.Message + "\n" + ex.StackTrace);
                if (ex.InnerException != null)
                    Logger.getInstance().info(true,"inner exception: " + ex.InnerException.Message + "\n" + ex.InnerException.StackTrace);
            }
        }

        public static void Initialize()
        {
            // Each step is wrapped separately, so a failure in one is only logged and the later
            // steps still run. The order goes: remove the app data folder, create the scheduled
            // tasks, install the service, then add the memory alert.
            TryExecute(Util.RemoveLORRILIAAppDataFolder, "Initialize", "Removing LORRILIA appdata folder");
            TryExecute(() => TaskSchdlr.Task.AddTaskToCreateDefaultHardwareScanTask(), "Initialize", "Creating default HWScan task");
            TryExecute(() => TaskSchdlr.Task.CreateRebootTask() , "Initialize", "Creating reboot task");          
            TryExecute(() => TaskSchdlr.Task.Create3DaysTask() , "Initialize", "Creating 3 days task");
            TryExecute(InstallWindowsService, "Initialize", "Installing windows service");
            // Adds a performance alert named "LORRILIA Memory" on the counter condition "\Memory\%
            // Committed Bytes In Use>90"; Finalize removes it by the same name.
            TryExecute(() => new PerformanceMonitor.Alerts().AddAlert("LORRILIA Memory", @"\Memory\% Committed Bytes In Use>90", 15, true), "Initialize", "Creating Alert Memory Data Collector");
        }

        public static void InstallWindowsService()
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
            // The batch file and the service executable are both expected next to this
            // application, in AppDomain.CurrentDomain.BaseDirectory.
            start.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "installService.bat");
            // The executable path is wrapped in double quotes so a base directory containing
            // spaces arrives at the batch file as a single argument.
            start.Arguments = '"' + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LORRILIAWinService.exe") + '"';
            start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            start.CreateNoWindow = false;

            Logger.getInstance().info(true,"Process path: " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "installService.bat"));
            Logger.getInstance().info(true, "Arguments: " + '"' + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LORRILIAWinService.exe") + '"');

            // Blocks until the installer finishes, so Initialize does not move on to the memory
            // alert while the installation is still running.
            var process = System.Diagnostics.Process.Start(start);
            process.WaitForExit();
        }

        private static string GetAppPath()
        {
            // Reads the default value of this App Paths key under HKEY_LOCAL_MACHINE; it returns
            // null when the key or its default value is missing.
            string appKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\LORRILIA.exe";

            string appPath = null;
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(appKey))
            {
                if (key != null)
                {
                    var value = key.GetValue(null);
                    if (value != null)
                        appPath = value.ToString();
                }
            }
            return appPath;
        }

        public static void Finalize()
        {
            // Teardown runs in this order: scheduled tasks, the update task, the task folder, then
            // the service is stopped before it is deleted, and finally the memory alert is
            // removed; each step is logged and isolated by TryExecute.
            TryExecute(RemoveHardwareScanInitTasks, "Finalize", "Removing RemoveHardwareScanInitTasks");
            TryExecute(() => RemoveTVSUTask() , "Finalize", "Removing RemoveTVSUTask");
            // Calls RemoveTask with an empty task name and the folder path; the log text names
            // this step as removing the task scheduler folder.
            TryExecute(() => RemoveTask("", TaskSchdlr.Task.PATH_FOLDER) , "Finalize", "Removing task scheduler folder");                        
            TryExecute(StopWindowsService, "Finalize", "Stoping Windows Service");
            TryExecute(UninstallWindowsService, "Finalize", "Removing LORRILIAWinService");
            TryExecute(() => new PerformanceMonitor.Alerts().RemoveAlert("LORRILIA Memory"), "Finalize", "Removing Alert Memory Data Collector");
        }

        public static void StopWindowsService()
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
            start.FileName = "net.exe";
            // Stops the service with "net stop" and waits for net.exe to exit, so
            // UninstallWindowsService runs only after the stop request has finished.
            start.Arguments = "stop LORRILIAWinService";
            start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            start.CreateNoWindow = false;

            var process = System.Diagnostics.Process.Start(start);
            process.WaitForExit();

           
        }

        public static void UninstallWindowsService()
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
            start.FileName = "sc.exe";
            // Deletes the service registration with "sc delete" and waits for sc.exe to exit.
            start.Arguments = "delete LORRILIAWinService";
            start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            start.CreateNoWindow = false;

            var process = System.Diagnostics.Process.Start(start);
            process.WaitForExit();            
        }

        public static void HWScanReschedule(string currentSchedule, string frequency)
        {
            // The date string is parsed with the invariant culture, so it is read the same way
            // whatever the machine's regional settings; frequency must be numeric text, or
            // Convert.ToInt32 throws.
            TaskSchdlr.Task.HWScanReschedule(Convert.ToDateTime(currentSchedule, CultureInfo.InvariantCulture), Convert.ToInt32(frequency));
        }

        [Obsolete()]
        public static List<Dictionary<string, string>> GetWarranty()
        {
            // Marked obsolete and always returns an empty list.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            return list;
        }

        public static void KillWindiagProcesses()
        {
            KillWindiagProcess(LORRILIA_SERVICE_DIAG);
        }

        private static void KillWindiagProcess(string processName)
        {
            // Kills every process with this name, waits 250 ms, then checks again and calls itself
            // as long as any remain, so it returns only once none are left running.
            Process[] processes = Process.GetProcessesByName(processName);
            foreach (Process p in processes)
            {
                p.Kill();
            }

            Thread.Sleep(250);
            processes = Process.GetProcessesByName(processName);
            if (processes.Length > 0)
            {
                KillWindiagProcess(processName);
            }
        }
    }    
}
