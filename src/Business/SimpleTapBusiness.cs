using System;
using System.IO;
using RenvoVel;

namespace Business
{
    public static class SimpleTapBusiness
    {
        /// <summary>Makes Status.xml in app data anew from the shipped default: every screen Normal.</summary>
        public static void CreateSimpleTapXML()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Status.xml"), Util.AppDataFile("Status.xml"), true);
        }
    }
}
