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
            Application.Run(new Form1());
        }
    }
}
