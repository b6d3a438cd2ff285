/*
 * Turns on the native tree view's double-buffer extended style each time the control's handle is
 * created, so the style is applied again after any handle recreation.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace App
{
    class DoubleBufferedTreeView : TreeView
    {
        const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        const int TVM_GETEXTENDEDSTYLE = 0x1100 + 45;
        const int TVS_EX_DOUBLEBUFFER = 0x0004;

        protected override void OnHandleCreated(EventArgs e)
        {
            int flags = TVS_EX_DOUBLEBUFFER;
            // For TVM_SETEXTENDEDSTYLE, wParam is the mask of styles to change and lParam is their
            // new value, so only the double-buffer bit is set.
            SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE, new IntPtr(flags), new IntPtr(flags));
            base.OnHandleCreated(e);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int m, IntPtr wParam, IntPtr lParam);
    }
}
