/*
 * Lists the local user accounts from Win32_UserAccount, each with its name, password rules and
 * whether it is disabled.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    public class PasswordData : IPasswordData
    {
        public List<PasswordInfo> Read()
        {
            // Equals(value, true) holds only for a boxed true, so a null property reads as false
            // rather than failing a cast.
            return Wmi.Query("SELECT Name, PasswordRequired, PasswordExpires, PasswordChangeable, Disabled FROM Win32_UserAccount WHERE LocalAccount = True")
                .Select(u => new PasswordInfo
                {
                    Name = Wmi.Text(u, "Name"),
                    PasswordRequired = Equals(u["PasswordRequired"], true),
                    PasswordExpires = Equals(u["PasswordExpires"], true),
                    PasswordChangeable = Equals(u["PasswordChangeable"], true),
                    Disabled = Equals(u["Disabled"], true)
                }).ToList();
        }
    }
}
