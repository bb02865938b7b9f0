/*
 * Turns a WinForms control's painting off and back on with the Win32 redraw message, so that a
 * batch of changes shows up in one repaint.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velneto.PM.Views.Preview
{
    class DrawingControl
    {
        private const int WM_SETREDRAW = 0x000B;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Turning redraw back on does not repaint by itself, so Refresh shows the changes made
            // while drawing was off.
            parent.Refresh();
        }
    }
}
