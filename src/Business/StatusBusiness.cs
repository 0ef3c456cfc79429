using System.Collections.Generic;
using Entity.Status;
using RenvoVel;

namespace Business
{
    /// <summary>
    /// The screens' statuses in Status.xml in app data (made from the shipped default).
    /// </summary>
    public class StatusBusiness
    {
        private static string StatusFile
        {
            get { return Util.AppDataFile("Status.xml"); }
        }

        /// <summary>The status of a screen; a screen the file lacks has an empty status.</summary>
        public StatusInfo GetStatusValue(string screen)
        {
            return Util.ReadXml<List<StatusInfo>>(StatusFile).Find(s => s.Screen == screen) ?? new StatusInfo { Screen = screen };
        }

        public void SetStatusValue(StatusInfo status)
        {
            List<StatusInfo> statuses = Util.ReadXml<List<StatusInfo>>(StatusFile);
            statuses.RemoveAll(s => s.Screen == status.Screen);
            statuses.Add(status);
            Util.WriteXml(StatusFile, statuses);
        }
    }
}
