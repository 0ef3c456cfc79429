/*
 * Reads disk failure predictions from the root\WMI namespace: how many disks report a status, and
 * the instance names of those predicting failure.
 */
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class PredictiveData : IPredictiveData
    {
        public PredictiveInfo Read()
        {
            // Every disk that reports a status counts as checked, failing or not.
            var disks = Wmi.Query("SELECT InstanceName, PredictFailure FROM MSStorageDriver_FailurePredictStatus", @"root\WMI");
            return new PredictiveInfo
            {
                DisksChecked = disks.Count,
                FailingDisks = disks.Where(d => Equals(d["PredictFailure"], true)).Select(d => Wmi.Text(d, "InstanceName")).ToList()
            };
        }
    }
}
