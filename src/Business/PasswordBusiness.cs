using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The local user accounts and their password rules.
    /// </summary>
    public class PasswordBusiness : Business<List<PasswordInfo>, IPasswordData>
    {
    }
}
