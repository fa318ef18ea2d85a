// Stand-in for the maker's MPCrashReporter library: a log written to standard output and a
// dialog that shows an unhandled exception.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MPCrashReporter
{
    public class LogViewer
    {
        public static void LogEvent(string text)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, text);
        }
    }

    public class CrashReporter : Form
    {
        public static CrashReporter SharedInstance;

        public static void SpawnCrashDialog(Exception exception, string url)
        {
            SharedInstance = new CrashReporter(exception, url);
        }

        private CrashReporter(Exception exception, string url)
        {
            LogViewer.LogEvent(exception.ToString());
            Text = "Phone Disk has crashed";
            ClientSize = new Size(520, 320);
            TextBox details = new TextBox();
            details.Multiline = true;
            details.ReadOnly = true;
            details.ScrollBars = ScrollBars.Both;
            details.Dock = DockStyle.Fill;
            details.Text = exception.Message + Environment.NewLine + exception.StackTrace;
            Label newer = new Label();
            newer.Dock = DockStyle.Bottom;
            newer.Text = "A newer version may be found at " + url;
            Button close = new Button();
            close.Dock = DockStyle.Bottom;
            close.Text = "Close";
            close.DialogResult = DialogResult.OK;
            Controls.Add(details);
            Controls.Add(newer);
            Controls.Add(close);
            AcceptButton = close;
        }
    }
}
