/*
 * Tests registration and the demo period on a fresh install. These tests cover a refused code, the
 * date rules for demo expiry and the shutdown when the demo has expired. Dialogs closes each modal
 * box these tests open and returns them in order for checking.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Phone_Disk;
using Xunit;

public class RegistrationTests
{
    public RegistrationTests()
    {
        App.NewInstall();
    }

    [Fact]
    public void AnEnteredCodeIsRefusedAndNothingIsStored()
    {
        Form1 form = App.Start();
        // The tray item opens a modal RegisterDlg, which Dialogs closes.
        Assert.IsType<RegisterDlg>(Assert.Single(App.Dialogs(() => App.Tray(form)["enterRegistrationCodeToolStripMenuItem"].PerformClick())));

        RegisterDlg dialog = new RegisterDlg();
        dialog.Show();
        dialog.Controls["txtName"].Text = "Jo";
        dialog.Controls["txtCode"].Text = "ABCD-1234-EFGH";
        // Register opens one modal box and leaves the dialog open with no result.
        Assert.Single(App.Dialogs(() => ((Button)dialog.Controls["btnRegister"]).PerformClick()));
        Assert.True(dialog.Visible);
        Assert.Equal(DialogResult.None, dialog.DialogResult);
        Assert.Null(App.Key.GetValue("registrationName"));
        Assert.False(Form1.isRegistered);

        // Stored values count only when the licence server accepts them.
        App.Key.SetValue("registrationName", "Jo");
        App.Key.SetValue("registrationCode", "ABCD-1234-EFGH");
        Assert.False(RegisterDlg.RegistrationStatusCheck());
        Assert.False(Form1.isRegistered);
        dialog.Close();
        App.Quit(form);
    }

    [Theory]
    [InlineData(null, null, false)]
    [InlineData(-7, -1, false)]
    [InlineData(-8, -1, true)]
    [InlineData(-2, 1, true)]
    public void TheDemoExpiresAfterSevenDaysOrWhenTheClockWasSetBack(int? firstRun, int? newestRun, bool expired)
    {
        if (firstRun != null)
            App.Key.SetValue("firstRunDate", DateTime.Today.AddDays(firstRun.Value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        if (newestRun != null)
            App.Key.SetValue("newestRunDate", DateTime.Today.AddDays(newestRun.Value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        // Today is recorded as the newest run before the check.
        RegisterDlg.addNewestRunDateToRegistry();
        Assert.Equal(expired, RegisterDlg.hasDemoPeriodExpired());
    }

    [Fact]
    public void AnExpiredDemoSaysSoAsksForACodeAndQuitsWhenStillUnregistered()
    {
        App.Key.SetValue("firstRunDate", DateTime.Today.AddDays(-8).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
        Form1 form = null;
        var seen = App.Dialogs(() =>
        {
            form = App.Start();
            App.Pump(() => form.IsDisposed);
        });
        // The expiry notice comes first, then RegisterDlg; closing it unregistered disposes the
        // form.
        Assert.Equal(2, seen.Count);
        Assert.IsNotType<RegisterDlg>(seen[0]);
        Assert.IsType<RegisterDlg>(seen[1]);
        Assert.True(form.IsDisposed);
        Assert.True(Form1.isCrippled);
    }
}
