using System.IO;
using Entity;
using Newtonsoft.Json;
using RenvoVel;

namespace Business
{
    /// <summary>
    /// Keeps the user's clicks, one JSON line each, in ClickData.json in app data.
    /// </summary>
    public class ClickDataBusiness
    {
        public void Save(ClickDataInfo click)
        {
            File.AppendAllText(Util.AppDataFile("ClickData.json"), JsonConvert.SerializeObject(click) + "\n");
        }
    }
}
