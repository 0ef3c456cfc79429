using System;
using System.Runtime.InteropServices;

namespace RenvoVel
{
    /// <summary>
    /// The desktop's windows, through user32.
    /// </summary>
    public class WindowWrapperClass
    {
        public static class NativeMethods
        {
            [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindWindowW")]
            private static extern IntPtr FindWindow(string className, string windowName);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool SetForegroundWindow(IntPtr window);

            /// <summary>Brings the window with that title to the front; false when there is none.</summary>
            public static bool FocusWindow(string windowName)
            {
                IntPtr window = FindWindow(null, windowName);
                return window != IntPtr.Zero && SetForegroundWindow(window);
            }
        }
    }
}
