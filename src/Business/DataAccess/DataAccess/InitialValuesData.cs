using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The machine facts: Win32_ComputerSystem (the first word of SystemFamily is the machine
    /// family, MachineTypeExtension, such as ThinkPad or IdeaPad), Win32_BIOS
    /// and Win32_OperatingSystem.
    /// </summary>
    public class InitialValuesData : IInitialValuesData
    {
        public InitialValuesInfo Read()
        {
            var system = Wmi.Query("SELECT Manufacturer, Model, SystemFamily FROM Win32_ComputerSystem").First();
            return new InitialValuesInfo
            {
                Manufacturer = Wmi.Text(system, "Manufacturer"),
                Model = Wmi.Text(system, "Model"),
                MachineTypeExtension = Wmi.Text(system, "SystemFamily").Split(' ')[0],
                SerialNumber = Wmi.Text(Wmi.Query("SELECT SerialNumber FROM Win32_BIOS").First(), "SerialNumber"),
                OperatingSystem = Wmi.Text(Wmi.Query("SELECT Caption FROM Win32_OperatingSystem").First(), "Caption")
            };
        }
    }
}
