/*
 * Runs the Phone Disk form inside the test process and fakes its surroundings. Devices are folders
 * under a fresh temporary directory, and the opener scripts log each open request to a file.
 * NewInstall wipes what the previous test left in the registry, settings, static maps and drives.
 * Start then reloads settings and shows the form. Device and Disconnect add and remove device
 * folders, while Pump and Mounted wait for the form's message loop to react. NewInstall must run
 * before Device, because it sets Devices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Dokan;
using Microsoft.Win32;
using Phone_Disk;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts Phone Disk as a new process on a new install would: devices are folders, and Explorer
/// and the browser's xdg-open are scripts that note what they were asked to open.
/// </summary>
static class App
{
    /// <summary>
    /// Key under the current user where the program keeps its values; NewInstall deletes it and Key
    /// reopens it so tests can seed and read values.
    /// </summary>
    public const string REGISTRY_PATH = "Software\\Selmelin\\PhoneDisk";
    /// <summary>
    /// The standard per-user autostart key; NewInstall removes the PRODUCT value from it.
    /// </summary>
    public const string RUN_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
    // What Application.ProductName and ProductVersion give the program's own code.
    public const string PRODUCT = "Phone Disk";
    public const string VERSION = "1.0.0";
    /// <summary>
    /// One folder for the whole test run, holding the opener scripts and their "opened" log.
    /// </summary>
    private static readonly string bin = Path.Combine(Path.GetTempPath(), "phonedisk-bin-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Null until the first NewInstall, which is how NewInstall knows there is no earlier devices
    /// folder to delete.
    /// </summary>
    public static string Devices;

    static App()
    {
        Directory.CreateDirectory(bin);
        // Each script appends its arguments as one line to bin/opened, so a call with "E:" adds
        // the line "E:" that Opened returns.
        foreach (string opener in new[] { "explorer.exe", "xdg-open" })
        {
            File.WriteAllText(Path.Combine(bin, opener), "#!/bin/sh\necho \"$*\" >> \"" + bin + "/opened\"\n");
            // A script must be executable before PATH can find it; waiting for chmod ensures that
            // happens before any test runs.
            Process.Start("chmod", "+x \"" + Path.Combine(bin, opener) + "\"").WaitForExit();
        }
        // Putting bin first means these scripts are found before any real program of the same
        // name; the ':' separator and shell scripts need a Unix-like host.
        Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
    }

    public static void NewInstall()
    {
        // A new process starts with no devices and no drives: the last test's devices go first,
        // so that its device managers have nothing left to report.
        if (Devices != null)
        {
            // Deleting the folder removes every device at once, and the 1.2 s pump, whose
            // condition is never true, lets the form notice and unmount them.
            Directory.Delete(Devices, true);
            Pump(() => false, 1200);
        }
        // Form1 keeps these maps in static fields that outlive a form, so they are cleared by
        // reflection; a renamed field makes GetField return null and this line throw.
        foreach (string map in new[] { "devices", "deviceStatus", "phoneArgs", "phoneApps" })
            ((IDictionary)typeof(Form1).GetField(map, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        // Unmounts every letter from C to Z, whether or not a drive is there.
        for (char letter = 'C'; letter <= 'Z'; letter++)
            DokanNet.DokanUnmount(letter);
        // The false arguments here and below make a missing key or value a no-op rather than an
        // error.
        Registry.CurrentUser.DeleteSubKeyTree(REGISTRY_PATH, false);
        Registry.CurrentUser.CreateSubKey(RUN_PATH).DeleteValue(PRODUCT, false);
        Phone_Disk.Properties.Settings.Default.Reset();
        // Fixed culture so the text the tests compare, such as "1.0 MB", does not depend on the
        // machine.
        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        Devices = Path.Combine(Path.GetTempPath(), "phonedisk-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Devices);
        // The environment variable that carries the new devices folder.
        Environment.SetEnvironmentVariable("PODPHONE_DEVICES", Devices);
        // Removing the log means Opened reports only what this test opened.
        File.Delete(Path.Combine(bin, "opened"));
    }

    /// <summary>
    /// Each read opens the key again, creating it if NewInstall deleted it.
    /// </summary>
    public static RegistryKey Key { get { return Registry.CurrentUser.CreateSubKey(REGISTRY_PATH); } }

    public static Form1 Start()
    {
        // Reload picks up settings a test saved before Start, as a newly started process would.
        Phone_Disk.Properties.Settings.Default.Reload();
        Form1 form = new Form1();
        form.Show();
        // Gives the form 300 ms of message processing for its startup work.
        Pump(() => false, 300);
        return form;
    }

    public static void Quit(Form1 form)
    {
        Tray(form)["quitToolStripMenuItem"].PerformClick();
    }

    /// <summary>
    /// Processes messages in 20 ms steps until the condition holds or the time is up, then returns
    /// the condition's final value. With a condition that is always false, it waits the full time
    /// while keeping the UI running.
    /// </summary>
    public static bool Pump(Func<bool> until, int milliseconds = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!until() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return until();
    }

    /// <summary>
    /// Runs action and hands each modal dialog that it opens to answer (by default: close it).
    /// </summary>
    public static List<Form> Dialogs(Action action, Action<Form> answer = null)
    {
        // Dialogs already handed to answer, so a dialog still open on the next tick is not
        // answered twice.
        List<Form> seen = new List<Form>();
        // A Forms timer ticks on the UI thread, so it still fires inside the modal loop of a
        // ShowDialog that action is blocked on.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 100;
        timer.Tick += delegate
        {
            // ToList snapshots the forms, because closing one changes OpenForms during the loop.
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !seen.Contains(f)).ToList())
            {
                seen.Add(dialog);
                (answer ?? (d => d.Close()))(dialog);
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            // Disposing stops the timer, so later dialogs are not closed behind the test's back.
            timer.Dispose();
        }
        return seen;
    }

    /// <summary>
    /// What the program logs while action runs.
    /// </summary>
    public static string Log(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Only Console output is captured, and the finally block restores the old writer even when
        // action throws.
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    public static ToolStripItemCollection Tray(Form1 form)
    {
        ContextMenuStrip menu = form.notifyIcon1.ContextMenuStrip;
        // Showing and closing the menu at the origin runs its opening handlers, so the items match
        // what a user would see. The indexer looks items up by Name and returns null for absent
        // ones.
        menu.Show(Point.Empty);
        menu.Close();
        return menu.Items;
    }

    public static ToolStripItem Menu(Form1 form, string menu, string item)
    {
        return ((ToolStripMenuItem)form.MainMenuStrip.Items[menu]).DropDownItems[item];
    }

    public static Color Colour(Icon icon)
    {
        // Icons are told apart by the single pixel at (8,8).
        return icon.ToBitmap().GetPixel(8, 8);
    }

    /// <summary>
    /// Connects a device: its folder appears whole. apps are "bundle id=name".
    /// </summary>
    public static string Device(string id, string name, bool jailbroken = false, params string[] apps)
    {
        // The device is built in a temporary folder and then moved in whole, so no half-made
        // device ever appears under Devices.
        string made = Path.Combine(Path.GetTempPath(), "phonedisk-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(made, "Media", "DCIM", "100APPLE"));
        File.WriteAllText(Path.Combine(made, "DeviceName"), name);
        File.WriteAllText(Path.Combine(made, "Media", "notes.txt"), "hello");
        File.WriteAllText(Path.Combine(made, "Media", ".hidden"), "secret");
        File.WriteAllBytes(Path.Combine(made, "Media", "DCIM", "100APPLE", "IMG_0001.JPG"), new byte[3000]);
        if (jailbroken)
            File.WriteAllText(Path.Combine(made, "Jailbreak"), "");
        foreach (string app in apps)
        {
            // "com.example.notes=Notes" gives bundle folder com.example.notes with CFBundleName
            // "Notes"; an app without '=' throws here.
            string[] parts = app.Split('=');
            Directory.CreateDirectory(Path.Combine(made, "Applications", parts[0], "Documents"));
            File.WriteAllText(Path.Combine(made, "Applications", parts[0], "CFBundleName"), parts[1]);
        }
        string folder = Path.Combine(Devices, id);
        // Move fails if the id's folder still exists, so a device must be disconnected before the
        // same id connects again.
        Directory.Move(made, folder);
        return folder;
    }

    public static DokanDrive Mounted()
    {
        // Range('C', 24) covers C to Z; the first letter that has a drive wins.
        Func<DokanDrive> drive = () => Enumerable.Range('C', 24).Select(c => DokanNet.GetDrive((char)c)).FirstOrDefault(d => d != null);
        // Waits up to 5 s; the result is null if nothing mounted, which one test relies on.
        Pump(() => drive() != null);
        return drive();
    }

    public static void Disconnect(string folder, DokanDrive drive)
    {
        Directory.Delete(folder, true);
        Pump(() => false, 1200);
        Assert.Null(DokanNet.GetDrive(drive.Letter));
    }

    public static List<FileInformation> List(DokanOperations drive, string path)
    {
        ArrayList files = new ArrayList();
        DokanFileInfo info = new DokanFileInfo();
        // Zero is success, so any error code from the drive fails the test.
        Assert.Equal(0, drive.OpenDirectory(path, info));
        Assert.Equal(0, drive.FindFiles(path, files, info));
        return files.Cast<FileInformation>().ToList();
    }

    public static string Read(DokanOperations drive, string path, int bufferSize = 4096)
    {
        DokanFileInfo info = new DokanFileInfo();
        Assert.Equal(0, drive.CreateFile(path, FileAccess.Read, FileShare.Read, FileMode.Open, FileOptions.None, info));
        byte[] buffer = new byte[bufferSize];
        uint read = 0;
        // One read at offset 0, so a file longer than bufferSize yields only its first bufferSize
        // bytes; "read" gives the count, for example 5 for notes.txt.
        Assert.Equal(0, drive.ReadFile(path, buffer, ref read, 0, info));
        Assert.Equal(0, drive.CloseFile(path, info));
        return Encoding.UTF8.GetString(buffer, 0, (int)read);
    }

    /// <summary>
    /// Runs action while every web request goes to a server on this machine whose pages all say
    /// newest, as the update page does.
    /// </summary>
    public static void Updates(string newest, Action action)
    {
        // Port 0 makes the system choose a free port, which is read back when the proxy is set.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Thread serving = new Thread(() =>
        {
            try
            {
                while (true)
                    using (TcpClient client = server.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        StreamReader request = new StreamReader(stream);
                        // Skips the request line and headers up to the blank line, so every
                        // request gets the same page whatever it asked for.
                        while (!string.IsNullOrEmpty(request.ReadLine())) { }
                        // The trailing "\n" is why the length is one more, so "2.0" gives
                        // Content-Length 4; the length equals the byte count only for ASCII text.
                        byte[] page = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + (newest.Length + 1) + "\r\n\r\n" + newest + "\n");
                        stream.Write(page, 0, page.Length);
                    }
            }
            catch (Exception)
            {
                // server.Stop ends the wait for the next request.
            }
        });
        // A background thread does not keep the process alive if the server never stops.
        serving.IsBackground = true;
        serving.Start();
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        // Routing all requests through this endpoint as a proxy sends requests for any host to the
        // local server.
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
        try
        {
            action();
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
            server.Stop();
        }
    }

    public static string[] Opened()
    {
        string log = Path.Combine(bin, "opened");
        // Empty when no opener has been called since NewInstall.
        return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
    }
}
