// Stand-in for the PodPhone2 iOS device library: devices are folders. Each sub-folder of
// PODPHONE_DEVICES (default: ./devices) is one connected device named by its id, laid out as
//   <id>/DeviceName            the device's name (text; "Unknown" when missing)
//   <id>/Jailbreak             present on a jailbroken device (AFC2 serves <id>/ itself)
//   <id>/Media/...             what AFC serves
//   <id>/Applications/<bundle id>/CFBundleName   an app's name; the folder is what the app serves
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PodPhone2
{
    public delegate void ConnectEventHandler(object sender, ConnectEventArgs args);

    public class ConnectEventArgs : EventArgs
    {
        internal readonly string folder;

        internal ConnectEventArgs(string folder)
        {
            this.folder = folder;
        }
    }

    /// <summary>
    /// Polls the devices folder about once a second on the UI thread and raises connected for
    /// each device folder that appears (those there at start included) and disconnected for each
    /// that goes away.
    /// </summary>
    public class PodPhoneManager
    {
        private readonly string root;
        private readonly HashSet<string> known = new HashSet<string>();
        private readonly ConnectEventHandler connected;
        private readonly ConnectEventHandler disconnected;
        private readonly Timer timer = new Timer();

        public PodPhoneManager(ConnectEventHandler connected, ConnectEventHandler disconnected)
        {
            root = Environment.GetEnvironmentVariable("PODPHONE_DEVICES");
            if (string.IsNullOrEmpty(root))
                root = Path.Combine(Environment.CurrentDirectory, "devices");
            this.connected = connected;
            this.disconnected = disconnected;
            timer.Interval = 1000;
            timer.Tick += delegate { poll(); };
            timer.Start();
        }

        private void poll()
        {
            string[] present = Directory.Exists(root) ? Directory.GetDirectories(root) : new string[0];
            foreach (string gone in known.Except(present).ToList())
            {
                known.Remove(gone);
                disconnected(this, new ConnectEventArgs(gone));
            }
            foreach (string added in present.Except(known).ToList())
            {
                known.Add(added);
                connected(this, new ConnectEventArgs(added));
            }
        }
    }

    public class iPhone
    {
        private readonly string folder;
        private string served;

        public iPhone(ConnectEventArgs args, bool useAFC2)
        {
            folder = args.folder;
            ConnectToPhone(useAFC2);
        }

        public bool IsConnected { get { return Directory.Exists(folder); } }

        public string deviceID { get { return Path.GetFileName(folder); } }

        public string deviceName
        {
            get
            {
                string file = Path.Combine(folder, "DeviceName");
                return File.Exists(file) ? File.ReadAllText(file).Trim() : "Unknown";
            }
        }

        public bool IsJailbreak { get { return File.Exists(Path.Combine(folder, "Jailbreak")); } }

        public bool eventArgsContainDeviceHandle(ConnectEventArgs args)
        {
            return args.folder == folder;
        }

        /// <summary>
        /// com.apple.afc serves Media, com.apple.afc2 the whole device (jailbroken only), any
        /// other bundle id its Applications folder. False when the service can't be had.
        /// </summary>
        public bool connectToBundleIfNeeded(string bundleID)
        {
            string target;
            if (bundleID == "com.apple.afc")
                target = Path.Combine(folder, "Media");
            else if (bundleID == "com.apple.afc2")
                target = IsJailbreak ? folder : null;
            else
                target = Path.Combine(folder, "Applications", bundleID);
            if (target == null || !Directory.Exists(target))
                return false;
            served = target;
            return true;
        }

        public bool ConnectToPhone(bool useAFC2)
        {
            return (useAFC2 && connectToBundleIfNeeded("com.apple.afc2")) || connectToBundleIfNeeded("com.apple.afc");
        }

        public bool ConnectToPhone(ConnectEventArgs args, bool useAFC2)
        {
            return eventArgsContainDeviceHandle(args) && ConnectToPhone(useAFC2);
        }

        public Dictionary<string, object> AppBundles()
        {
            Dictionary<string, object> bundles = new Dictionary<string, object>();
            string apps = Path.Combine(folder, "Applications");
            if (!Directory.Exists(apps))
                return bundles;
            foreach (string app in Directory.GetDirectories(apps))
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                string name = Path.Combine(app, "CFBundleName");
                if (File.Exists(name))
                    data["CFBundleName"] = File.ReadAllText(name).Trim();
                bundles[Path.GetFileName(app)] = data;
            }
            return bundles;
        }

        internal string local(string path)
        {
            if (served == null)
                throw new IOException("No service is connected on " + deviceID);
            return Path.Combine(served, path.TrimStart('/'));
        }

        public bool IsDirectory(string path) { return Directory.Exists(local(path)); }

        public bool Exists(string path) { return File.Exists(local(path)) || Directory.Exists(local(path)); }

        public bool CreateDirectory(string path)
        {
            if (!Directory.Exists(Path.GetDirectoryName(local(path).TrimEnd('/'))))
                return false;
            Directory.CreateDirectory(local(path));
            return true;
        }

        /// <summary>
        /// st_mtime: the modification time in nanoseconds since 1970.
        /// </summary>
        public Dictionary<string, string> GetFileInfo(string path)
        {
            if (!Exists(path))
                throw new FileNotFoundException(path);
            long ticks = (File.GetLastWriteTimeUtc(local(path)) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
            Dictionary<string, string> info = new Dictionary<string, string>();
            info["st_mtime"] = (ticks * 100).ToString();
            return info;
        }

        public ulong FileSize(string path) { return (ulong)new FileInfo(local(path)).Length; }

        public string[] GetDirectories(string path, bool includeHidden)
        {
            return names(Directory.GetDirectories(local(path)), includeHidden);
        }

        public string[] GetFiles(string path, bool includeHidden)
        {
            return names(Directory.GetFiles(local(path)), includeHidden);
        }

        private static string[] names(string[] paths, bool includeHidden)
        {
            return paths.Select(Path.GetFileName).Where(name => includeHidden || !name.StartsWith(".")).ToArray();
        }

        /// <summary>
        /// Removes a file; a folder too when recursive.
        /// </summary>
        public void DeleteFile(string path, bool recursive)
        {
            if (recursive && IsDirectory(path))
                Directory.Delete(local(path), true);
            else if (File.Exists(local(path)))
                File.Delete(local(path));
            else
                throw new FileNotFoundException(path);
        }

        /// <summary>
        /// Removes a folder, with what it holds when recursive. progress, when given, hears the
        /// folder once it is gone; the last flag means nothing to a folder.
        /// </summary>
        public bool DeleteDirectory(string path, bool recursive, Action<string> progress, bool flag)
        {
            try
            {
                Directory.Delete(local(path), recursive);
            }
            catch (IOException)
            {
                return false;
            }
            if (progress != null)
                progress(path);
            return true;
        }

        public void Rename(string from, string to)
        {
            if (IsDirectory(from))
                Directory.Move(local(from), local(to));
            else
                File.Move(local(from), local(to));
        }

        public long getTotalDeviceCapacity() { return disk().TotalSize; }

        public long getFreeDeviceCapacity() { return disk().AvailableFreeSpace; }

        /// <summary>
        /// The mounted disk that holds the device folder: the longest mount point above it.
        /// </summary>
        private DriveInfo disk()
        {
            string full = Path.GetFullPath(folder);
            return DriveInfo.GetDrives()
                .Where(d => full.StartsWith(d.RootDirectory.FullName))
                .OrderByDescending(d => d.RootDirectory.FullName.Length)
                .First();
        }
    }

    /// <summary>
    /// A stream over one file of the connected service.
    /// </summary>
    public class iPhoneFile : FileStream
    {
        private iPhoneFile(string path, FileMode mode, FileAccess access) : base(path, mode, access)
        {
        }

        public static iPhoneFile OpenRead(iPhone phone, string path)
        {
            return new iPhoneFile(phone.local(path), FileMode.Open, FileAccess.Read);
        }

        public static iPhoneFile OpenWrite(iPhone phone, string path)
        {
            return new iPhoneFile(phone.local(path), FileMode.Create, FileAccess.ReadWrite);
        }

        /// <summary>
        /// Opens for reading and writing as mode says; Append only writes.
        /// </summary>
        public static iPhoneFile Open(iPhone phone, string path, FileMode mode)
        {
            return new iPhoneFile(phone.local(path), mode, mode == FileMode.Append ? FileAccess.Write : FileAccess.ReadWrite);
        }
    }
}
