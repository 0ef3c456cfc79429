using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The machine facts the front end starts with.
    /// </summary>
    public class InitialValuesBusiness : Business<InitialValuesInfo, IInitialValuesData>
    {
    }
}
