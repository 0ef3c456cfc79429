/*
 * Each static class returns one area of the machine as a list of string dictionaries. Thirteen
 * classes pass Wmi.Rows a WMI class and the properties to show. Antivirus, Firewall, FingerPrint
 * and Battery convert a business class's result with Util.ConvertToListDictionary. Processors
 * returns ProcessorBusiness.GetCPU as it is. InputDevices and WebBrowsers build on other classes
 * here rather than querying WMI. Program.Format prints such a list as key:value lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Business.DataAccess.DataAccess;
using RenvoVel;

// The system information pages: each class answers one part of the machine as key:value
// dictionaries, from its WMI class, or from the business class that already reads it.
namespace Business.SystemInfo
{
    public static class Antivirus
    {
        public static List<Dictionary<string, string>> GetAntivirus() { return Util.ConvertToListDictionary(new AntiVirusBusiness().GetInformation()); }
    }

    public static class Firewall
    {
        public static List<Dictionary<string, string>> GetFirewall() { return Util.ConvertToListDictionary(new FirewallBusiness().GetInformation()); }
    }

    public static class CdRomDrive
    {
        public static List<Dictionary<string, string>> GetDiskDrive() { return Wmi.Rows("Win32_CDROMDrive", "Caption", "Drive", "MediaLoaded", "Status"); }
    }

    public static class Display
    {
        public static List<Dictionary<string, string>> GetDisplay() { return Wmi.Rows("Win32_DesktopMonitor", "Name", "MonitorManufacturer", "Manufacturer=MonitorManufacturer", "ScreenWidth", "ScreenHeight"); }
    }

    public static class InstalledPrograms
    {
        /// <summary>
        /// WebBrowsers reads each of these rows' "Name" entry, so Name must stay among the
        /// properties asked for.
        /// </summary>
        public static List<Dictionary<string, string>> GetInstalledPrograms() { return Wmi.Rows("Win32_Product", "Name", "DisplayName=Name", "Version", "Vendor", "InstallDate"); }
    }

    public static class Keyboard
    {
        public static List<Dictionary<string, string>> GetKeyboard() { return Wmi.Rows("Win32_Keyboard", "Description", "Name", "DeviceID"); }
    }

    /// <summary>The keyboards and the pointing devices.</summary>
    public static class InputDevices
    {
        /// <summary>
        /// Keyboard rows come first, then pointing devices. Both queries ask for the same three
        /// properties: Description, Name and DeviceID.
        /// </summary>
        public static List<Dictionary<string, string>> GetInputDevices() { return Keyboard.GetKeyboard().Concat(Mouse.GetMouse()).ToList(); }
    }

    public static class Memory
    {
        /// <summary>
        /// Win32_PhysicalMemory gives one row per installed module, with Capacity in bytes, unlike
        /// the kilobytes of MemoryInfo.
        /// </summary>
        public static List<Dictionary<string, string>> GetMemory() { return Wmi.Rows("Win32_PhysicalMemory", "BankLabel", "Capacity", "Manufacturer", "Speed"); }
    }

    public static class Motherboard
    {
        public static List<Dictionary<string, string>> GetMotherboard() { return Wmi.Rows("Win32_BaseBoard", "Caption", "Manufacturer", "Product", "SerialNumber", "Version"); }
    }

    public static class Mouse
    {
        public static List<Dictionary<string, string>> GetMouse() { return Wmi.Rows("Win32_PointingDevice", "Description", "Name", "DeviceID"); }
    }

    public static class NetworkCard
    {
        /// <summary>
        /// The WHERE clause travels with the class name and keeps only adapters whose
        /// PhysicalAdapter is True.
        /// </summary>
        public static List<Dictionary<string, string>> GetNetworkCard() { return Wmi.Rows("Win32_NetworkAdapter WHERE PhysicalAdapter = True", "Caption", "MACAddress", "Speed", "NetConnectionStatus"); }
    }

    public static class Processors
    {
        public static List<Dictionary<string, string>> GetProcessors() { return ProcessorBusiness.GetCPU(); }
    }

    public static class SoundCard
    {
        public static List<Dictionary<string, string>> GetSoundCard() { return Wmi.Rows("Win32_SoundDevice", "Description", "Manufacturer", "Status"); }
    }

    public static class StartupPrograms
    {
        /// <summary>
        /// Location shows where Windows keeps each start-up command, such as a registry key or a
        /// Startup folder.
        /// </summary>
        public static List<Dictionary<string, string>> GetStartupPrograms() { return Wmi.Rows("Win32_StartupCommand", "Caption", "Command", "Location", "User"); }
    }

    public static class VideoCard
    {
        public static List<Dictionary<string, string>> GetVideoCard() { return Wmi.Rows("Win32_VideoController", "Description", "AdapterRAM", "DriverVersion", "VideoModeDescription"); }
    }

    /// <summary>The installed programs that are web browsers.</summary>
    public static class WebBrowsers
    {
        /// <summary>A browser's name, then at most its channel, version and platform, e.g. "Mozilla Firefox 121.0 (x64 en-US)".</summary>
        private static readonly Regex Browser = new Regex(@"^(Google Chrome|Mozilla Firefox|Microsoft Edge|Opera|Brave|Internet Explorer)( Stable| \d[\d.]*| \(.*\))*$");

        /// <summary>
        /// The pattern must match the whole name: a listed browser name, then any run of " Stable",
        /// a version such as " 121.0", or a parenthesised part. "Google Chrome" and "Mozilla
        /// Firefox 121.0 (x64 en-US)" pass, but "Google Chrome Helper" does not, because " Helper"
        /// fits none of the allowed parts.
        /// </summary>
        public static List<Dictionary<string, string>> GetWebBrowsers() { return InstalledPrograms.GetInstalledPrograms().Where(p => Browser.IsMatch(p["Name"])).ToList(); }
    }

    public static class Printers
    {
        public static List<Dictionary<string, string>> GetPrinters() { return Wmi.Rows("Win32_Printer", "Caption", "DriverName", "PortName", "Default", "Shared"); }
    }

    public static class FingerPrint
    {
        /// <summary>
        /// FingerPrintBusiness gives a single FingerprintInfo, so it is wrapped in a one-element
        /// list before conversion.
        /// </summary>
        public static List<Dictionary<string, string>> GetFingerPrint() { return Util.ConvertToListDictionary(new List<Entity.FingerprintInfo> { new FingerPrintBusiness().GetInformation() }); }
    }

    public static class Battery
    {
        public static List<Dictionary<string, string>> GetBattery() { return Util.ConvertToListDictionary(new BatteryBusiness().GetInformation()); }
    }

    public static class OperatingSystem
    {
        /// <summary>
        /// Win32_OperatingSystem describes the running system, so this page normally holds one row.
        /// </summary>
        public static List<Dictionary<string, string>> GetOperatingSystem() { return Wmi.Rows("Win32_OperatingSystem", "Caption", "Version", "BuildNumber", "OSArchitecture"); }
    }
}
