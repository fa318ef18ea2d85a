/*
 * Starts a URL through Process.Start with logging, showing failures in a message box instead of
 * throwing, and builds a query string ending in the application's product version.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace Phone_Disk
{
    class Utilities
    {
        public static void launchWebsite(string url)
        {
            MPCrashReporter.LogViewer.LogEvent("Launching url: " + url);
            // Any exception is caught, so "done." is logged after both success and failure.
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LocalizedResources.txtErrUnableToLaunchWebsite + "  Error = " + ex.ToString());
                MPCrashReporter.LogViewer.LogEvent(ex.ToString());
            }
            MPCrashReporter.LogViewer.LogEvent("done.");
        }

        public static string utmString()
        {
            // Starts with "?", so it is meant to be appended to a URL that has no query yet.
            return "?utm_source=Phone+Disk+%28PC%29&utm_medium=desktop+app&utm_campaign=Phone+Disk+%28PC%29&+" + Application.ProductVersion;
        }
    }
}
