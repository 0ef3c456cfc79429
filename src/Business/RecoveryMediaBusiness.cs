/*
 * Raises the recovery media alert through the base class's MainAlert, with a condition that holds
 * while no media has been created.
 */
using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class RecoveryMediaBusiness : Business<RecoveryMediaInfo, IRecoveryMediaData>
    {
        /// <summary>RecoveryMediaPerformance: no recovery media has been created.</summary>
        public Alert GetMainAlert(List<Alert> alerts, RecoveryMediaInfo info)
        {
            // The threshold is ignored, so any threshold gives the same answer.
            return MainAlert(alerts, "RecoveryMediaPerformance", threshold => !info.MediaCreated);
        }
    }
}
