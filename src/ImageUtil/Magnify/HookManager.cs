using System;
using System.Drawing;
using System.Windows.Forms;

namespace Imaging.Reports.ImageUtil.Magnify
{
    /// <summary>
    /// Raises MouseClick for every mouse click the program receives, whichever of its windows is
    /// clicked. It watches the application's message loop through a message filter, which is in
    /// place only while MouseClick has handlers. Clicks in other programs are not seen.
    /// </summary>
    public static class HookManager
    {
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_MBUTTONUP = 0x0208;
        private const int WM_XBUTTONUP = 0x020C;
        private const int XBUTTON1 = 0x0001;

        private static MouseEventHandler s_MouseClick;
        private static ClickFilter s_Filter = new ClickFilter();

        /// <summary>
        /// Raised when a button is released, with the cursor's screen position. Like the events
        /// of the message loop it runs on the UI thread; sender is null.
        /// </summary>
        public static event MouseEventHandler MouseClick
        {
            add
            {
                if (s_MouseClick == null)
                {
                    Application.AddMessageFilter(s_Filter);
                }
                s_MouseClick += value;
            }
            remove
            {
                s_MouseClick -= value;
                if (s_MouseClick == null)
                {
                    Application.RemoveMessageFilter(s_Filter);
                }
            }
        }

        private static void OnMouseClick(MouseButtons button)
        {
            MouseEventHandler handler = s_MouseClick;
            if (handler != null)
            {
                Point position = Control.MousePosition;
                handler(null, new MouseEventArgs(button, 1, position.X, position.Y, 0));
            }
        }

        /// <summary>
        /// Sees each message before it is dispatched and lets every one through.
        /// </summary>
        private class ClickFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                switch (m.Msg)
                {
                    case WM_LBUTTONUP:
                        OnMouseClick(MouseButtons.Left);
                        break;
                    case WM_RBUTTONUP:
                        OnMouseClick(MouseButtons.Right);
                        break;
                    case WM_MBUTTONUP:
                        OnMouseClick(MouseButtons.Middle);
                        break;
                    case WM_XBUTTONUP:
                        // The high word of wParam names the X button.
                        int xButton = (int)(((long)m.WParam >> 16) & 0xFFFF);
                        OnMouseClick(xButton == XBUTTON1 ? MouseButtons.XButton1 : MouseButtons.XButton2);
                        break;
                }
                return false;
            }
        }
    }
}
