/*
 * Reads only the first Plug and Play device of class Biometric; with none, it returns a
 * FingerprintInfo with nothing set, otherwise one with Present true and that device's name, status
 * and ID.
 */
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class FingerprintData : IFingerprintData
    {
        public FingerprintInfo Read()
        {
            var reader = Wmi.Query("SELECT Name, Status, DeviceID FROM Win32_PnPEntity WHERE PNPClass = 'Biometric'").FirstOrDefault();
            return reader == null ? new FingerprintInfo() : new FingerprintInfo { Present = true, Name = Wmi.Text(reader, "Name"), Status = Wmi.Text(reader, "Status"), DeviceID = Wmi.Text(reader, "DeviceID") };
        }
    }
}
