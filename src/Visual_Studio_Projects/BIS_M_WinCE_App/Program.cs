using System;
using System.Windows.Forms;

namespace BIS_M_WinCE_App
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            IntPtr appWindowPtr = IntPtr.Zero;

            // check if the app is already running, if so then just tell it to maximize
            appWindowPtr = Win32.FindWindowByCaption(IntPtr.Zero, "Elnovex RFID Reader DEMO");
            // A zero handle means no window has this exact caption, so this process becomes the
            // only instance.
            if (appWindowPtr != IntPtr.Zero)
            {
                Win32.SendMessage(appWindowPtr, (uint)WindowsMessages.WM_SIZE, (IntPtr)WindowsMessages.SIZE_MAXIMIZED, IntPtr.Zero);
                // Exit so that only one copy runs.
                return;
            }

            // start the app
            Application.Run(new AppWindow());
            
        }
    }
}
