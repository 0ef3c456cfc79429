using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The fingerprint reader.
    /// </summary>
    public class FingerPrintBusiness : Business<FingerprintInfo, IFingerprintData>
    {
    }
}
