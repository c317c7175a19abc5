/*
 * Runs the main GALRIRO window in a Windows Forms message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace GALRIRO
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FormGALRIRO());
        }
    }
}
