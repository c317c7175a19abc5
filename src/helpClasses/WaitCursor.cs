/*
 * Switches the application-wide wait cursor on when an instance is created and off when it is
 * disposed, so it fits a using block. Any change also sends a message to the active form's window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Class to set an WaitCursor if possible
namespace GALRIRO.helpClasses
{
    public class WaitCursor : IDisposable
    {
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam);

        public WaitCursor()
        {
            Enabled = true;
        }

        public void Dispose()
        {
            Enabled = false;
        }

        public static bool Enabled
        {
            get { return Application.UseWaitCursor; }
            set
            {
                // Setting the current value again returns early and sends no message.
                if (value == Application.UseWaitCursor)
                    return;

                Application.UseWaitCursor = value;
                Form f = Form.ActiveForm;
                // The message goes only to the form that is active at that moment. Without an
                // active form, only the flag changes.
                if (f != null && f.Handle != null)
                    SendMessage(f.Handle, 0x20, f.Handle, (IntPtr)1);
            }
        }
    }
}
