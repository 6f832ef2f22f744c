using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Imaging.Reports
{
    // Summary:
    //   Helper class that redirect posted messages to originating window before
    //   attempt to update application GUI has been issued.
    [SecurityPermission(SecurityAction.LinkDemand)]
    public class RedirectMessageFilter : IMessageFilter
    {
        WindowsMessages _message;   // Posted message.
        IntPtr _hWndTo;             // Redirect message to window handle.

        // Provides DLL import.
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        public static extern IntPtr PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        // Class constructor.
        public RedirectMessageFilter(WindowsMessages message, IntPtr hWndTo)
        {
            _message = message;
            _hWndTo = hWndTo;
        }

        // 
        //	Processes Windows messages and redirects a specified message to a window specified.
        // 
        //	PARAMETERS:
        //		m - Windows message.
        // 
        public bool PreFilterMessage(ref Message m)
        {
            // Only the chosen message type is redirected, and only when it was not already
            // addressed to the target window; without the handle check a message posted to the
            // target would be posted again and loop forever.
            if (m.Msg == (int)_message && m.HWnd != _hWndTo)
            {
                PostMessage(_hWndTo, m.Msg, m.WParam, m.LParam);
                // Returning true swallows the original message so the current window never
                // dispatches it.
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
