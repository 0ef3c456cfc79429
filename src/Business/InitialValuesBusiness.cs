using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The machine facts the front end starts with.
    /// </summary>
    public class InitialValuesBusiness : Business<InitialValuesInfo, IInitialValuesData>
    {
        public static List<Dictionary<string, string>> InitValues()
        {
            return RenvoVel.Util.ConvertToListDictionary(new List<InitialValuesInfo> { new InitialValuesBusiness().GetInformation() });
        }
    }
}
