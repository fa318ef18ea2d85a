/*
 * Tests how devices mount, appear in the tray menu and behave as drives. Each test starts a form,
 * adds device folders, waits for a drive and then works the menus or calls the drive's
 * DokanOperations directly, ending with Quit. The last test covers the demo byte allowance that
 * reads use up.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dokan;
using Phone_Disk;
using Xunit;
using Settings = Phone_Disk.Properties.Settings;

public class DeviceTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test begins from a new install.
    /// </summary>
    public DeviceTests()
    {
        App.NewInstall();
    }

    [Fact]
    public void ConnectingMountsTheDeviceUnderItsNameAndDisconnectingUnmountsIt()
    {
        Form1 form = App.Start();
        string folder = App.Device("dev-m", "Alice's iPhone");
        DokanDrive drive = App.Mounted();
        Assert.Equal("Alice's iPhone", drive.VolumeLabel);
        // The tray icon matches the coloured resource while a device is mounted and the gray one
        // after the device disconnects.
        Assert.Equal(App.Colour(Phone_Disk.Properties.Resources.phonedisk), App.Colour(form.notifyIcon1.Icon));

        // A device that could not be mounted leaves the menu when it goes, and the others stay.
        string made = Path.Combine(Path.GetTempPath(), "phonedisk-" + Guid.NewGuid().ToString("N"));
        // A device with a name but no Media folder still shows in the tray menu by name.
        Directory.CreateDirectory(made);
        File.WriteAllText(Path.Combine(made, "DeviceName"), "Ned's iPod");
        Directory.Move(made, Path.Combine(App.Devices, "dev-n"));
        Assert.True(App.Pump(() => App.Tray(form)["Ned's iPod"] != null));
        Directory.Delete(Path.Combine(App.Devices, "dev-n"), true);
        App.Pump(() => false, 1200);
        // Removing the second device leaves the first device's drive mounted.
        Assert.NotNull(DokanNet.GetDrive(drive.Letter));
        // Filtering on a Tag of type PodPhone2.iPhone skips the menu's fixed items and leaves only
        // device entries.
        Assert.Equal(new[] { "Alice's iPhone" }, App.Tray(form).OfType<ToolStripMenuItem>().Where(i => i.Tag is PodPhone2.iPhone).Select(i => i.Name));

        App.Disconnect(folder, drive);
        Assert.Equal(App.Colour(Phone_Disk.Properties.Resources.gray), App.Colour(form.notifyIcon1.Icon));
        App.Quit(form);
    }

    [Fact]
    public void ReconnectingMountsTheSavedMountPointWithTheAFCOfThePreferences()
    {
        // Entries read "id;bundle id;label"; saving before Start lets Reload see it.
        Settings.Default.lastMountPoints = new StringCollection { "dev-s;com.example.notes;Notes" };
        Settings.Default.Save();
        Form1 form = App.Start();
        string folder = App.Device("dev-s", "Bob's iPad", true, "com.example.notes=Notes");
        DokanDrive drive = App.Mounted();
        // The label is the device name followed by the mount point's label in brackets.
        Assert.Equal("Bob's iPad (Notes)", drive.VolumeLabel);
        // An app mount point's root is the app folder, which holds Documents.
        Assert.Contains("Documents", App.List(drive.Operations, "\\").Select(f => f.FileName));
        App.Disconnect(folder, drive);

        // A saved afc2 or afc point takes the AFC that the preferences choose.
        Settings.Default.lastMountPoints = new StringCollection { "dev-s;com.apple.afc2;Media" };
        // Same id, so the same folder path returns and folder stays valid for Disconnect.
        App.Device("dev-s", "Bob's iPad", true);
        drive = App.Mounted();
        Assert.Equal("Bob's iPad (Media)", drive.VolumeLabel);
        // Despite the saved afc2 entry, the root is Media's contents, where DCIM lives.
        Assert.Contains("DCIM", App.List(drive.Operations, "\\").Select(f => f.FileName));
        App.Disconnect(folder, drive);

        Settings.Default.useAFC2ifAvailable = true;
        Settings.Default.lastMountPoints = new StringCollection { "dev-s;com.apple.afc;Media" };
        App.Device("dev-s", "Bob's iPad", true);
        drive = App.Mounted();
        // With useAFC2ifAvailable on, the root is the jailbroken device's whole folder, so Media
        // appears as a folder in it.
        Assert.Contains("Media", App.List(drive.Operations, "\\").Select(f => f.FileName));
        App.Disconnect(folder, drive);

        Settings.Default.reMountLastPoint = false;
        App.Device("dev-s", "", false);
        // Deleting DeviceName right after the device appears leaves it without a name, and the
        // next check expects the label "iOS Device (Unknown)".
        File.Delete(Path.Combine(folder, "DeviceName"));
        drive = App.Mounted();
        Assert.Equal("iOS Device (Unknown)", drive.VolumeLabel);
        App.Quit(form);
    }

    [Fact]
    public void TheTrayMenuBrowsesUnmountsMountsAndChangesTheMountPoint()
    {
        Form1 form = App.Start();
        string folder = App.Device("dev-t", "Carol's iPhone", true, "com.example.notes=Notes");
        DokanDrive drive = App.Mounted();
        ToolStripMenuItem device = (ToolStripMenuItem)App.Tray(form)["Carol's iPhone"];
        ToolStripMenuItem mountPoint = (ToolStripMenuItem)device.DropDownItems["_mountPoint"];
        // A jailbroken device with apps offers three mount points in this order; index 2 below is
        // Apps.
        Assert.Equal(new[] { "Media", "Real-Root (AFC2)", "Apps" }, mountPoint.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        ToolStripMenuItem apps = (ToolStripMenuItem)mountPoint.DropDownItems[2];
        Assert.Equal("Notes", apps.DropDownItems["com.example.notes_mountPoint"].Text);

        device.DropDownItems["Carol's iPhone_explorer"].PerformClick();
        // The explorer script logs the drive letter with a colon, such as "E:".
        Assert.True(App.Pump(() => App.Opened().Contains(drive.Letter + ":")));

        apps.DropDownItems["com.example.notes_mountPoint"].PerformClick();
        drive = App.Mounted();
        Assert.Equal("Carol's iPhone (Notes)", drive.VolumeLabel);
        // Choosing a mount point replaces the saved list with this device's entry, in the same
        // format the other test seeds.
        Assert.Equal(new[] { "dev-t;com.example.notes;Notes" }, Settings.Default.lastMountPoints.Cast<string>());

        // Unmounted, the device leaves the menu until it connects again, without Real-Root once
        // it is not jailbroken.
        device = (ToolStripMenuItem)App.Tray(form)["Carol's iPhone"];
        device.DropDownItems["Carol's iPhone_unmount"].PerformClick();
        Assert.Null(DokanNet.GetDrive(drive.Letter));
        Assert.Null(App.Tray(form)["Carol's iPhone"]);
        // The placeholder item is shown when no device is listed.
        Assert.NotNull(App.Tray(form)["noIPhonesConnectedToolStripMenuItem"]);

        // The drive is already unmounted, so Disconnect only removes the folder, and its null
        // check holds at once.
        App.Disconnect(folder, drive);
        App.Device("dev-t", "Carol's iPhone", false, "com.example.notes=Notes");
        drive = App.Mounted();
        device = (ToolStripMenuItem)App.Tray(form)["Carol's iPhone"];
        // While mounted, Mount is disabled and Unmount is enabled.
        Assert.False(device.DropDownItems["Carol's iPhone_mount"].Enabled);
        Assert.True(device.DropDownItems["Carol's iPhone_unmount"].Enabled);
        mountPoint = (ToolStripMenuItem)device.DropDownItems["_mountPoint"];
        // Once not jailbroken, Real-Root drops from the list.
        Assert.Equal(new[] { "Media", "Apps" }, mountPoint.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        App.Quit(form);
    }

    [Fact]
    public void TheDriveListsAndReadsTheDeviceFiles()
    {
        Form1 form = App.Start();
        string folder = App.Device("dev-r", "Dan's iPhone");
        DokanOperations drive = App.Mounted().Operations;

        FileInformation[] root = App.List(drive, "\\").ToArray();
        // The drive's root is Media's contents without ".hidden", sorted so the order of the
        // listing does not matter.
        Assert.Equal(new[] { "DCIM", "notes.txt" }, root.Select(f => f.FileName).OrderBy(n => n));
        FileInformation notes = root.Single(f => f.FileName == "notes.txt");
        // "hello" is 5 bytes.
        Assert.Equal(5, notes.Length);
        // Times are compared to the second through the "s" format.
        Assert.Equal(File.GetLastWriteTimeUtc(Path.Combine(folder, "Media", "notes.txt")).ToString("s"), notes.LastWriteTime.ToString("s"));
        // Exact equality: a directory carries no other attribute.
        Assert.Equal(FileAttributes.Directory, root.Single(f => f.FileName == "DCIM").Attributes);

        DokanFileInfo info = new DokanFileInfo();
        FileInformation photo = new FileInformation();
        // The file is opened first, and GetFileInformation uses the same DokanFileInfo.
        Assert.Equal(0, drive.CreateFile("\\DCIM\\100APPLE\\IMG_0001.JPG", FileAccess.Read, FileShare.Read, FileMode.Open, FileOptions.None, info));
        Assert.Equal(0, drive.GetFileInformation("\\DCIM\\100APPLE\\IMG_0001.JPG", photo, info));
        Assert.Equal(3000, photo.Length);
        Assert.Equal("IMG_0001.JPG", photo.FileName);
        Assert.Equal("hello", App.Read(drive, "\\notes.txt"));

        // Names such as desktop.ini, autorun.inf and .svn are refused with the same not-found code
        // as a file that does not exist.
        foreach (string filtered in new[] { "\\desktop.ini", "\\DCIM\\autorun.inf", "\\.svn", "\\missing.txt" })
            Assert.Equal(-DokanNet.ERROR_FILE_NOT_FOUND, drive.CreateFile(filtered, FileAccess.Read, FileShare.Read, FileMode.Open, FileOptions.None, new DokanFileInfo()));

        // Set while running; the next listing includes ".hidden" as a normal, hidden file.
        Settings.Default.showHiddenFilesAndFolders = true;
        FileInformation hidden = App.List(drive, "\\").Single(f => f.FileName == ".hidden");
        Assert.Equal(FileAttributes.Normal | FileAttributes.Hidden, hidden.Attributes);
        App.Quit(form);
    }

    [Fact]
    public void TheDriveChangesTheDeviceFiles()
    {
        Form1 form = App.Start();
        string media = Path.Combine(App.Device("dev-w", "Erin's iPhone"), "Media");
        DokanOperations drive = App.Mounted().Operations;

        DokanFileInfo info = new DokanFileInfo();
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes("written");
        uint written = 0;
        Assert.Equal(0, drive.CreateFile("\\new.txt", FileAccess.Write, FileShare.None, FileMode.CreateNew, FileOptions.None, info));
        Assert.Equal(0, drive.WriteFile("\\new.txt", bytes, ref written, 0, info));
        Assert.Equal(0, drive.FlushFileBuffers("\\new.txt", info));
        Assert.Equal(0, drive.CloseFile("\\new.txt", info));
        // "written" is 7 bytes in UTF-8.
        Assert.Equal(7u, written);
        Assert.Equal("written", File.ReadAllText(Path.Combine(media, "new.txt")));
        // CreateNew on an existing file is refused.
        Assert.Equal(-DokanNet.ERROR_ALREADY_EXISTS, drive.CreateFile("\\new.txt", FileAccess.Write, FileShare.None, FileMode.CreateNew, FileOptions.None, new DokanFileInfo()));
        // Open for writing writes in place; OpenOrCreate makes the file, and Truncate empties it.
        foreach (var (path, mode, content) in new[] { ("\\new.txt", FileMode.Open, "Written"), ("\\other.txt", FileMode.OpenOrCreate, "W"), ("\\other.txt", FileMode.Truncate, "") })
        {
            info = new DokanFileInfo();
            Assert.Equal(0, drive.CreateFile(path, FileAccess.Write, FileShare.None, mode, FileOptions.None, info));
            if (content != "")
                Assert.Equal(0, drive.WriteFile(path, new[] { (byte)'W' }, ref written, 0, info));
            Assert.Equal(0, drive.CloseFile(path, info));
            // Substring(1) drops the leading backslash to map the drive path under Media.
            Assert.Equal(content, File.ReadAllText(Path.Combine(media, path.Substring(1))));
        }
        info = new DokanFileInfo();
        Assert.Equal(0, drive.CreateFile("\\notes.txt", FileAccess.Write, FileShare.None, FileMode.Create, FileOptions.None, info));
        Assert.Equal(0, drive.CloseFile("\\notes.txt", info));
        // FileMode.Create on the existing "hello" leaves an empty file.
        Assert.Equal("", File.ReadAllText(Path.Combine(media, "notes.txt")));

        Assert.Equal(0, drive.CreateDirectory("\\Folder", new DokanFileInfo()));
        Assert.Equal(-DokanNet.ERROR_ALREADY_EXISTS, drive.CreateDirectory("\\Folder", new DokanFileInfo()));
        Assert.Equal(0, drive.MoveFile("\\new.txt", "\\Folder\\moved.txt", false, new DokanFileInfo()));
        Assert.True(File.Exists(Path.Combine(media, "Folder", "moved.txt")));
        Assert.Equal(0, drive.DeleteFile("\\Folder\\moved.txt", new DokanFileInfo()));
        Assert.False(File.Exists(Path.Combine(media, "Folder", "moved.txt")));
        // Deleting a file that is gone gives ERROR_ERROR, not the not-found code.
        Assert.Equal(-DokanNet.ERROR_ERROR, drive.DeleteFile("\\Folder\\moved.txt", new DokanFileInfo()));
        // DCIM still holds 100APPLE and the photo; the whole tree is expected to go.
        Assert.Equal(0, drive.DeleteDirectory("\\DCIM", new DokanFileInfo()));
        Assert.False(Directory.Exists(Path.Combine(media, "DCIM")));

        ulong free = 0, total = 0, totalFree = 0;
        Assert.Equal(0, drive.GetDiskFreeSpace(ref free, ref total, ref totalFree, new DokanFileInfo()));
        // Free space for the caller and free space in all are expected to be equal.
        Assert.True(total > 0 && free <= total && totalFree == free);
        App.Quit(form);
    }

    [Fact]
    public void ReadsCountAgainstTheDemoAllowanceAndPassingItCripples()
    {
        // Starts 1 MB short of the allowance, which the popup shows as "1.0 MB" remaining.
        App.Key.SetValue("bytesUsedInDemo", UnregisteredVersionPopup.DEMO_BYTES - 1024 * 1024);
        Form1 form = App.Start();
        Label left = (Label)UnregisteredVersionPopup.sharedInstance.Controls["lblRemaining"];
        Assert.Equal("1.0 MB", left.Text);
        App.Device("dev-d", "Fay's iPhone");
        DokanDrive drive = App.Mounted();

        App.Read(drive.Operations, "\\notes.txt");
        // A 4096-byte read of the 5-byte notes.txt adds 4096, so the requested buffer size counts,
        // not the bytes returned.
        Assert.Equal(UnregisteredVersionPopup.DEMO_BYTES - 1024 * 1024 + 4096, long.Parse(App.Key.GetValue("bytesUsedInDemo").ToString()));
        Assert.False(Form1.isCrippled);

        // With 1 MB − 4096 bytes left, a 1 MB read brings the total to DEMO_BYTES + 4096, past the
        // limit, so exactly one dialog with the limit message appears.
        var seen = App.Dialogs(() => App.Read(drive.Operations, "\\notes.txt", 1024 * 1024));
        Assert.Equal(new[] { LocalizedResources.txtDataTransferLimitReachedMsg }, seen.Select(d => d.Text));
        Assert.Equal("0.0 MB", left.Text);
        Assert.True(Form1.isCrippled);
        // Once crippled, the drive is unmounted, and a newly connected device gets no drive within
        // the wait.
        Assert.Null(DokanNet.GetDrive(drive.Letter));
        App.Device("dev-d2", "Gil's iPhone");
        App.Pump(() => false, 2500);
        Assert.Null(App.Mounted());
        App.Quit(form);

        // The next start still counts what was read, and starts crippled.
        seen = App.Dialogs(() => form = App.Start());
        Assert.Single(seen);
        Assert.True(Form1.isCrippled);
        Assert.True(long.Parse(App.Key.GetValue("bytesUsedInDemo").ToString()) >= UnregisteredVersionPopup.DEMO_BYTES);
        App.Quit(form);
    }
}
