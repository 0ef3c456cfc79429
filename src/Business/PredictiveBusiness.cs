/*
 * Holds the disk failure prediction and checks PredictivePerformance when a disk predicts failure.
 */
using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    public class PredictiveBusiness : Business<PredictiveInfo, IPredictiveData>
    {
        /// <summary>PredictivePerformance: a disk predicts its failure.</summary>
        public Alert GetMainAlert(List<Alert> alerts, PredictiveInfo info)
        {
            // The condition ignores the threshold: one failing disk is enough.
            return MainAlert(alerts, "PredictivePerformance", threshold => info.FailingDisks.Count > 0);
        }
    }
}
