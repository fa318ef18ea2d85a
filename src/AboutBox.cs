/*
 * Shows the product name, version and a localized close label in the about dialog.
 */
using System;
using System.Windows.Forms;

namespace Phone_Disk
{
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            // The labels exist only once InitializeComponent has run.
            lblProductName.Text = Application.ProductName;
            lblVersion.Text = Phone_Disk.LocalizedResources.txtVersion + " " + Application.ProductVersion;
            btnClose.Text = Phone_Disk.LocalizedResources.txtClose;
        }
    }
}
