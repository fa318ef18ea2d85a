/*
 * Drives the Phone Disk tray program through its user interface: each test starts the main form
 * with App.Start, clicks main-menu and tray items, answers any dialogs the clicks raise through
 * App.Dialogs, and asserts on window state, saved Settings, the registry Run entry, the log and
 * mounted Dokan drives. Tests that check persistence quit with App.Quit and then call App.Start
 * again, so the second start sees only what the first one saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dokan;
using Phone_Disk;
using Xunit;
using Settings = Phone_Disk.Properties.Settings;

public class StartTests
{
    /// <summary>
    /// xunit builds a new instance for every fact, so App.NewInstall runs before each test and
    /// settings saved by one test, such as the unticked welcome box, do not reach another.
    /// </summary>
    public StartTests()
    {
        App.NewInstall();
    }

    [Fact]
    public void ANewInstallStartsUnregisteredOnTheWelcomeWindowWhoseCheckBoxHidesItInTheTray()
    {
        Form1 form = App.Start();
        Assert.Equal("Phone Disk - Unregistered", form.Text);
        Assert.True(form.Visible);
        Assert.Equal(FormWindowState.Normal, form.WindowState);
        // The tray icon is shown even while the welcome window is open, not only after hiding.
        Assert.True(form.notifyIcon1.Visible);
        Assert.True(UnregisteredVersionPopup.sharedInstance.Visible);
        // A new install starts with the full trial allowance of 100.0 MB shown on the popup.
        Assert.Equal("100.0 MB", UnregisteredVersionPopup.sharedInstance.Controls["lblRemaining"].Text);
        Assert.True(App.Menu(form, "helpToolStripMenuItem", "registerToolStripMenuItem").Available);
        Assert.True(App.Tray(form)["buyREgistrationCodeToolStripMenuItem"].Available);
        // The language item stays hidden until the JaJPEnabled registry value exists, as the
        // Japanese test shows.
        Assert.False(App.Tray(form)["languageToolStripMenuItem"].Available);
        ((CheckBox)form.Controls["checkBox1"]).Checked = false;
        // The unticked welcome box, saved by this quit, is what keeps the window hidden on the
        // next start.
        App.Quit(form);

        form = App.Start();
        // The hide is checked through App.Pump rather than asserted at once, so it may happen
        // after App.Start has returned.
        Assert.True(App.Pump(() => !form.Visible));
        App.Quit(form);
    }

    [Fact]
    public void ClosingHidesToTheTrayAndQuitUnmountsEveryDriveAndEnds()
    {
        Form1 form = App.Start();
        App.Device("dev-q", "Hal's iPhone");
        DokanDrive drive = App.Mounted();
        // With hideToTrayClickingClose at its new-install value, closing only hides the form and
        // leaves it undisposed.
        form.Close();
        Assert.False(form.Visible);
        App.Tray(form)["welcomeScreenToolStripMenuItem"].PerformClick();
        Assert.True(form.Visible);
        App.Menu(form, "fileToolStripMenuItem", "exitToolStripMenuItem").PerformClick();
        Assert.False(form.Visible);
        // Exit only hides the window, so the mounted drive still answers to its letter.
        Assert.NotNull(DokanNet.GetDrive(drive.Letter));

        // Quit disposes the form and unmounts the drive, which is why GetDrive then returns null.
        App.Menu(form, "fileToolStripMenuItem", "quitProgramToolStripMenuItem").PerformClick();
        Assert.True(form.IsDisposed);
        Assert.Null(DokanNet.GetDrive(drive.Letter));

        // Once this setting is false and saved, closing the window ends the program instead of
        // hiding it.
        Settings.Default.hideToTrayClickingClose = false;
        Settings.Default.Save();
        form = App.Start();
        form.Close();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void PreferencesOkSavesTheFiveSettingsAndTheRunEntryWhileCancelSavesNothing()
    {
        Form1 form = App.Start();
        bool ok = false;
        // The answer flips all five boxes, then clicks button1 when ok is set or button2
        // otherwise, so one callback serves both the cancel pass and the save passes.
        Action<Form> answer = dialog =>
        {
            foreach (string box in new[] { "chkBx_RunPhoneDiskAtWindowsStart", "ckShowMainScreen", "ckReMount", "chkBx_allowAFC2", "chkbx_showHiddenFilesAndFolders" })
                ((CheckBox)dialog.Controls[box]).Checked = !((CheckBox)dialog.Controls[box]).Checked;
            ((Button)dialog.Controls[ok ? "button1" : "button2"]).PerformClick();
        };
        Func<object> runEntry = () => Microsoft.Win32.Registry.CurrentUser.OpenSubKey(App.RUN_PATH).GetValue(App.PRODUCT);

        App.Dialogs(() => App.Menu(form, "toolsToolStripMenuItem", "preferencesToolStripMenuItem").PerformClick(), answer);
        // Reload rereads the saved store, so the asserts see only values that were actually saved,
        // not in-memory edits.
        Settings.Default.Reload();
        Assert.False(Settings.Default.launchAtWindowsStart);
        Assert.True(Settings.Default.showMainScreen);
        Assert.Null(runEntry());

        // Flipping from the new-install values gives launchAtWindowsStart false to true,
        // showMainScreen true to false, reMountLastPoint true to false, useAFC2ifAvailable false
        // to true and showHiddenFilesAndFolders false to true, and the Run value becomes the
        // executable path.
        ok = true;
        App.Dialogs(() => App.Tray(form)["preferencesToolStripMenuItem1"].PerformClick(), answer);
        Settings.Default.Reload();
        Assert.True(Settings.Default.launchAtWindowsStart);
        Assert.False(Settings.Default.showMainScreen);
        Assert.False(Settings.Default.reMountLastPoint);
        Assert.True(Settings.Default.useAFC2ifAvailable);
        Assert.True(Settings.Default.showHiddenFilesAndFolders);
        Assert.Equal(Application.ExecutablePath, runEntry());

        // A second OK flips every box back, so launchAtWindowsStart is false again and the Run
        // value is removed.
        App.Dialogs(() => App.Tray(form)["preferencesToolStripMenuItem1"].PerformClick(), answer);
        Settings.Default.Reload();
        Assert.False(Settings.Default.launchAtWindowsStart);
        Assert.Null(runEntry());
        App.Quit(form);
    }

    [Fact]
    public void UpdatesAreCheckedQuietlyAtStartAndFromBothMenusWithAnAnswer()
    {
        Form1 form = null;
        // The automatic check at start raises no dialog and only logs its failure.
        string log = App.Log(() => Assert.Empty(App.Dialogs(() => form = App.Start())));
        Assert.Contains("Update check failed", log);
        // A check started from a menu shows exactly one dialog with its answer.
        Assert.Single(App.Dialogs(() => App.Menu(form, "fileToolStripMenuItem", "checkForupdateToolStripMenuItem").PerformClick()));
        Assert.Single(App.Dialogs(() => App.Tray(form)["checkForUpdatesToolStripMenuItem"].PerformClick()));
        App.Quit(form);

        // A newer version downloaded at start ends the program as soon as it runs.
        App.Updates("99.0", () => App.Dialogs(() => form = App.Start(), question => question.DialogResult = DialogResult.Yes));
        // Answering Yes to the newer-version question disposes the form, and the upgrade page is
        // opened.
        Assert.True(App.Pump(() => form.IsDisposed));
        Assert.True(App.Pump(() => App.Opened().Contains("http://www.vendor.example/phonedisk/upgrade.php")));
    }

    [Fact]
    public void BothAboutItemsShowTheVersionAndCloseWithTheirButton()
    {
        Form1 form = App.Start();
        // The same checks run once for the main-menu item and once for the tray item.
        foreach (ToolStripItem item in new[] { App.Menu(form, "helpToolStripMenuItem", "aboutToolStripMenuItem"), App.Tray(form)["aboutToolStripMenuItem1"] })
        {
            string version = null;
            var seen = App.Dialogs(() => item.PerformClick(), about =>
            {
                version = about.Controls["lblVersion"].Text;
                ((Button)about.Controls["btnClose"]).PerformClick();
            });
            Assert.IsType<AboutBox>(Assert.Single(seen));
            Assert.Equal("Version : " + App.VERSION, version);
        }
        App.Quit(form);
    }

    [Fact]
    public void TheWebsiteItemsOpenTheirPages()
    {
        Form1 form = App.Start();
        string log = App.Log(() => App.Dialogs(() =>
        {
            App.Tray(form)["helpToolStripMenuItem1"].PerformClick();
            App.Menu(form, "helpToolStripMenuItem", "visitWebsiteToolStripMenuItem").PerformClick();
            App.Menu(form, "helpToolStripMenuItem", "visitPhoneDisksHomePageToolStripMenuItem").PerformClick();
            App.Menu(form, "helpToolStripMenuItem", "buyRegistrationCodeToolStripMenuItem1").PerformClick();
            App.Tray(form)["buyREgistrationCodeToolStripMenuItem"].PerformClick();
        }));
        // Each launch line is cut from http up to the tracking query, and the result is sorted so
        // click order does not matter. The store page appears twice because both buy items open
        // it.
        string[] pages = log.Split('\n').Where(line => line.Contains("Launching url: "))
            .Select(line => line.Substring(line.IndexOf("http"), line.IndexOf("?utm_source=Phone+Disk") - line.IndexOf("http"))).OrderBy(url => url).ToArray();
        Assert.Equal(new[] { "http://www.vendor.example/index.php", "http://www.vendor.example/phonedisk/", "http://www.vendor.example/store2.php", "http://www.vendor.example/store2.php", "http://www.vendor.example/support.php" }, pages);
        App.Quit(form);
    }

    [Fact]
    public void WithJapaneseEnabledTheChosenLanguageShowsAtTheNextStart()
    {
        // Creating this value, even empty, turns on the Japanese interface.
        App.Key.SetValue("JaJPEnabled", "");
        Form1 form = App.Start();
        Assert.Equal("Phone Disk - 未登録", form.Text);
        Assert.Equal("接続されているデバイスはありません", App.Tray(form)["noIPhonesConnectedToolStripMenuItem"].Text);
        App.Device("dev-j", "Ian's iPhone");
        App.Mounted();
        // Device menus are found in the tray under the device's own name.
        ToolStripMenuItem device = (ToolStripMenuItem)App.Tray(form)["Ian's iPhone"];
        Assert.Equal(new[] { "デバイスの内容を表示", "マウントポイントを変更", "デバイスをマウント", "デバイスをアンマウント" }, device.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        ToolStripMenuItem language = (ToolStripMenuItem)App.Tray(form)["languageToolStripMenuItem"];
        Assert.True(language.Available);
        // Choosing English shows one dialog and leaves the running window's title unchanged; the
        // new language applies from the next start.
        Assert.Single(App.Dialogs(() => language.DropDownItems["englishToolStripMenuItem"].PerformClick()));
        Assert.Equal("Phone Disk - 未登録", form.Text);
        App.Quit(form);

        form = App.Start();
        Assert.Equal("Phone Disk - Unregistered", form.Text);
        language = (ToolStripMenuItem)App.Tray(form)["languageToolStripMenuItem"];
        // Switching back to Japanese also waits for a restart, which the final start checks.
        App.Dialogs(() => language.DropDownItems["日本JapaneseToolStripMenuItem"].PerformClick());
        App.Quit(form);

        form = App.Start();
        Assert.Equal("Phone Disk - 未登録", form.Text);
        App.Quit(form);
    }

    [Fact]
    public void AnUnhandledExceptionShowsTheCrashDialog()
    {
        Form1 form = App.Start();
        // OnThreadException raises the application's ThreadException event, as an unhandled UI
        // exception would, and the crash reporter is expected to be the first form to appear,
        // showing the exception message.
        var seen = App.Dialogs(() => Application.OnThreadException(new InvalidOperationException("browse failed")));
        Form crash = seen.First();
        Assert.IsType<MPCrashReporter.CrashReporter>(crash);
        Assert.Contains("browse failed", crash.Controls.OfType<TextBox>().Single().Text);
        App.Quit(form);
    }
}
