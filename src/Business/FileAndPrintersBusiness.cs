using System.Collections.Generic;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// The shared folders and printers.
    /// </summary>
    public class FileAndPrintersBusiness : Business<List<SharedObjectInfo>, IFileAndPrintersData>
    {
    }
}
