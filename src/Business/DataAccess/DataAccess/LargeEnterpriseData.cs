using System.IO;
using Business.DataAccess.Interfaces;
using Entity;
using RenvoVel;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The enterprise customization file in app data, if the enterprise has put one there.
    /// </summary>
    public class LargeEnterpriseData : ILargeEnterpriseData
    {
        public string Culture { get; set; }

        public LargeEnterpriseInfo Read()
        {
            string file = Path.Combine(Util.AppDataFolder, "LargeEnterprise." + Culture + ".xml");
            if (string.IsNullOrEmpty(Culture) || !File.Exists(file))
                file = Path.Combine(Util.AppDataFolder, "LargeEnterprise.xml");
            return File.Exists(file) ? Util.ReadXml<LargeEnterpriseInfo>(file) : null;
        }
    }
}
