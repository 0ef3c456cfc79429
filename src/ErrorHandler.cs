using System;

namespace RenvoVel
{
    /// <summary>
    /// Records the exceptions that the controllers catch, through the Logger.
    /// </summary>
    public class ErrorHandler
    {
        private static readonly ErrorHandler instance = new ErrorHandler();

        public static ErrorHandler getInstance()
        {
            return instance;
        }

        public void handle(Exception ex)
        {
            Logger.getInstance().info("ERROR " + ex.GetType().Name + ": " + ex.Message + Environment.NewLine + ex.StackTrace);
        }
    }
}
