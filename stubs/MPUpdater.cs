// Stand-in for the maker's MPUpdater library: fetches the update page, whose first line is the
// newest version, and offers the download when it is newer than this program. The page opens in
// the browser through xdg-open, since Mono here hands no URL to one.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace MPUpdater
{
    public class Updater
    {
        public bool shouldCloseProgram = false;

        public void checkUrlForUpdate(string url)
        {
            check(url, false);
        }

        public void manualUpdateCheck(string url)
        {
            check(url, true);
        }

        private void check(string url, bool manual)
        {
            Version newest;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 5000;
                request.ReadWriteTimeout = 5000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    newest = new Version(reader.ReadLine().Trim());
            }
            catch (Exception ex)
            {
                MPCrashReporter.LogViewer.LogEvent("Update check failed: " + ex.Message);
                if (manual)
                    MessageBox.Show("The update check failed: " + ex.Message, Application.ProductName);
                return;
            }
            if (newest > new Version(Application.ProductVersion))
            {
                string question = string.Format("Version {0} is available. Download it now?", newest);
                if (MessageBox.Show(question, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        Process.Start("xdg-open", url);
                        shouldCloseProgram = true;
                    }
                    catch (Exception ex)
                    {
                        MPCrashReporter.LogViewer.LogEvent("Unable to open " + url + ": " + ex.Message);
                    }
                }
            }
            else if (manual)
            {
                MessageBox.Show("This version of " + Application.ProductName + " is current.", Application.ProductName);
            }
        }
    }
}
