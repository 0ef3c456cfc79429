using System;
using System.IO;

namespace RenvoVel
{
    /// <summary>
    /// Appends time-stamped lines to LORRILIA.log in the app-data folder LORRILIA. The setup steps
    /// (WMIController.Initialize and Finalize) remove that folder, so their lines go to setup.log
    /// beside the program instead.
    /// </summary>
    public class Logger
    {
        private static readonly Logger instance = new Logger();
        private static readonly object fileLock = new object();

        public static Logger getInstance()
        {
            return instance;
        }

        public void info(string message)
        {
            Directory.CreateDirectory(Util.AppDataFolder);
            Append(Path.Combine(Util.AppDataFolder, "LORRILIA.log"), message);
        }

        public void info(bool setup, string message)
        {
            if (setup)
                Append(Path.Combine(AppContext.BaseDirectory, "setup.log"), message);
            else
                info(message);
        }

        private static void Append(string file, string message)
        {
            lock (fileLock)
            {
                File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
        }
    }
}
