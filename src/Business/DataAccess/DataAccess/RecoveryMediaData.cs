using System.IO;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// Where the recovery media creator lives (Win32_Product.InstallLocation); it keeps
    /// RecoveryMedia.log there once it has created media.
    /// </summary>
    public class RecoveryMediaData : IRecoveryMediaData
    {
        public RecoveryMediaInfo Read()
        {
            var product = Wmi.Query("SELECT InstallLocation FROM Win32_Product WHERE Name = 'Recovery Media Creator'").First();
            string path = Wmi.Text(product, "InstallLocation");
            return new RecoveryMediaInfo { RecoveryPath = path, MediaCreated = File.Exists(Path.Combine(path, "RecoveryMedia.log")) };
        }
    }
}
