using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Phone_Disk
{
    public partial class UnregisteredVersionPopup : Form
    {
        public const long DEMO_BYTES = 100L * 1024 * 1024;

        public static UnregisteredVersionPopup sharedInstance;

        public UnregisteredVersionPopup()
        {
            InitializeComponent();
            sharedInstance = this;
        }

        /// <summary>
        /// Shows and saves what is left of the demo's data allowance, and cripples the program
        /// once nothing is left. Reads call it on the file system's thread, so the work is handed
        /// to this window's thread.
        /// </summary>
        public void updateTotalBytesRemainingInDemo()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(updateTotalBytesRemainingInDemo));
                return;
            }
            long remaining = Math.Max(0, DEMO_BYTES - Form1.totalBytesTransferedOffDevice);
            lblRemaining.Text = string.Format("{0:0.0} MB", remaining / (1024.0 * 1024.0));
            Registry.CurrentUser.CreateSubKey(RegisterDlg.REGISTRY_PATH).SetValue("bytesUsedInDemo", Form1.totalBytesTransferedOffDevice, RegistryValueKind.QWord);
            if (remaining == 0 && Form1.isCrippled == false)
            {
                Form1.form1CommonInstance.doCripple(true);
                // The long text is the ...Title string, the short one the ...Msg string.
                MessageBox.Show(Phone_Disk.LocalizedResources.txtDataTransferLimitReachedTitle, Phone_Disk.LocalizedResources.txtDataTransferLimitReachedMsg);
            }
        }

        private void UnregisteredVersionPopup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hidden, not closed, so later reads still count against the allowance.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
