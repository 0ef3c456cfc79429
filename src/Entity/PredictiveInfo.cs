using System.Collections.Generic;

namespace Entity
{
    /// <summary>
    /// The SMART failure prediction of the disks (root\WMI MSStorageDriver_FailurePredictStatus).
    /// </summary>
    public class PredictiveInfo
    {
        public int DisksChecked { get; set; }
        public List<string> FailingDisks { get; set; } = new List<string>();
    }
}
