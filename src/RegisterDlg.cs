using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Phone_Disk
{
    public partial class RegisterDlg : Form
    {
        internal const string REGISTRY_PATH = "Software\\Selmelin\\PhoneDisk";
        private const string DATE_FORMAT = "yyyy-MM-dd";
        public const int DEMO_DAYS = 7;

        public RegisterDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered only when a stored name and code pass the licence server's check.
        /// </summary>
        public static bool RegistrationStatusCheck()
        {
            RegistryKey reg = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);
            string name = (string)reg.GetValue("registrationName");
            string code = (string)reg.GetValue("registrationCode");
            Form1.isRegistered = name != null && code != null && LicenceServer.LicenceCheck.IsValid(name, code);
            return Form1.isRegistered;
        }

        /// <summary>
        /// Expired more than DEMO_DAYS days after the first run, or when today is before the
        /// newest run date (the clock was set back).
        /// </summary>
        public static bool hasDemoPeriodExpired()
        {
            RegistryKey reg = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);
            DateTime? firstRun = readDate(reg, "firstRunDate");
            DateTime? newestRun = readDate(reg, "newestRunDate");
            if (firstRun != null && (DateTime.Today - firstRun.Value).TotalDays > DEMO_DAYS)
                return true;
            return newestRun != null && DateTime.Today < newestRun.Value;
        }

        /// <summary>
        /// Stores today as the newest run date unless a later one is stored, and the first time
        /// also as the first run date.
        /// </summary>
        public static void addNewestRunDateToRegistry()
        {
            RegistryKey reg = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);
            string today = DateTime.Today.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            if (readDate(reg, "firstRunDate") == null)
                reg.SetValue("firstRunDate", today);
            DateTime? newestRun = readDate(reg, "newestRunDate");
            if (newestRun == null || newestRun.Value < DateTime.Today)
                reg.SetValue("newestRunDate", today);
        }

        private static DateTime? readDate(RegistryKey reg, string name)
        {
            string value = reg.GetValue(name) as string;
            if (value == null)
                return null;
            return DateTime.ParseExact(value, DATE_FORMAT, CultureInfo.InvariantCulture);
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            if (!LicenceServer.LicenceCheck.IsValid(txtName.Text, txtCode.Text))
            {
                MessageBox.Show("The registration code was not accepted.", Text);
                return;
            }
            RegistryKey reg = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);
            reg.SetValue("registrationName", txtName.Text);
            reg.SetValue("registrationCode", txtCode.Text);
            Form1.isRegistered = true;
            MessageBox.Show(Phone_Disk.LocalizedResources.txtRegistrationSuccessful);
            Form1.form1CommonInstance.displayUIAsRegistered(true);
            DialogResult = DialogResult.OK;
        }
    }
}
