/*
 * Reads Win32_Share once and maps each kept share to a SharedObjectInfo, with Kind Folder for type
 * 0 and Printer for the rest.
 */
using System.Collections.Generic;
using System.Linq;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business.DataAccess.DataAccess
{
    /// <summary>
    /// The shared folders (Win32_Share.Type 0) and printers (Type 1); administrative shares are left out.
    /// </summary>
    public class FileAndPrintersData : IFileAndPrintersData
    {
        public List<SharedObjectInfo> Read()
        {
            // Administrative shares report Type with the high bit set, such as 2147483648 for a
            // disk share, so testing for exactly 0 or 1 leaves them out, along with device and IPC
            // shares.
            return Wmi.Query("SELECT Name, Path, Description, Type FROM Win32_Share")
                .Where(s => Wmi.Number(s, "Type") == 0 || Wmi.Number(s, "Type") == 1)
                .Select(s => new SharedObjectInfo
                {
                    Name = Wmi.Text(s, "Name"),
                    Path = Wmi.Text(s, "Path"),
                    Description = Wmi.Text(s, "Description"),
                    Kind = Wmi.Number(s, "Type") == 0 ? "Folder" : "Printer"
                }).ToList();
        }
    }
}
