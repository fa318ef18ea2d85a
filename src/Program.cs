using System;
using System.Windows.Forms;

namespace Phone_Disk
{
    static class Program
    {
        /// <summary>
        /// The main entry point: runs Form1, which hides itself in the tray when showMainScreen
        /// is off.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form1 form = new Form1();
            Application.Run(form);
            // Under Mono, quitting from the tray menu leaves the tray icon to its finalizer, which
            // then hangs the shutdown on the closing X connection: the icon goes while it is open.
            form.notifyIcon1.Visible = false;
        }
    }
}
