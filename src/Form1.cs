/*
 * Runs the main window and tray icon that mount connected phones as drive letters. At startup the
 * constructor picks the UI culture, checks for updates, reads the demo byte count, and starts the
 * device manager only when registered or still in the demo period. The manager's connect and
 * disconnect callbacks fill static maps keyed by drive letter and by phone; MountDisk and Unmount
 * keep those maps in step with the drives that exist. The tray menu is rebuilt from the maps each
 * time it opens, and its device items lead back into MountDisk and Unmount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.Globalization;

namespace Phone_Disk
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Used both as the crash-report link and as the page the updater checks at startup and on
        /// manual checks.
        /// </summary>
        const string URL_UPGRADE_PAGE = "http://www.vendor.example/phonedisk/upgrade.php";
        /// <summary>
        /// Key under HKEY_CURRENT_USER that holds the JaJPEnabled flag and the bytesUsedInDemo
        /// counter; each reader creates it if it is missing.
        /// </summary>
        private const string REGISTRY_PATH = "Software\\Selmelin\\PhoneDisk";

        /// <summary>
        /// Registered in the constructor for exceptions that escape any thread; shows the crash
        /// dialog for the exception object, which is null if it is not an Exception.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MPCrashReporter.CrashReporter.SpawnCrashDialog(e.ExceptionObject as Exception, URL_UPGRADE_PAGE);
            MPCrashReporter.CrashReporter.SharedInstance.ShowDialog();
        }

        /// <summary>
        /// Registered in the constructor for exceptions raised on the Windows Forms UI thread.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MPCrashReporter.CrashReporter.SpawnCrashDialog(e.Exception, URL_UPGRADE_PAGE);
            MPCrashReporter.CrashReporter.SharedInstance.ShowDialog();
        }

        /// <summary>
        /// Set to the form by its constructor so other classes can reach the running window.
        /// </summary>
        public static Form1 form1CommonInstance;
        /// <summary>
        /// Starts true; the constructor clears it only when registered or within the demo period.
        /// While it is true, phoneConnected ignores new devices.
        /// </summary>
        public static bool isCrippled = true;
        public static bool isRegistered = false;
        /// <summary>
        /// Written by MountDisk on each mount, so it holds the letter of the most recent mount, not
        /// of any particular device.
        /// </summary>
        private static char theDriveLetter = 'P';
        private static String theVolumeLabel = "PhoneDisk";
        private static PodPhone2.iPhone thePhone = null;
        /// <summary>
        /// Drive letter to phone, for mounted drives only. MountDisk adds entries, Unmount removes
        /// them, and the disconnect and menu handlers search it by value.
        /// </summary>
        private static Dictionary<char, PodPhone2.iPhone> devices = new Dictionary<char, PodPhone2.iPhone>();
        /// <summary>
        /// Every known phone, with true once MountDisk has run for it and false while it is
        /// connected but unmounted. The tray menu lists exactly these phones.
        /// </summary>
        private static Dictionary<PodPhone2.iPhone, bool> deviceStatus = new Dictionary<PodPhone2.iPhone, bool>();
        /// <summary>
        /// Connect arguments per connected phone. Its count alone decides the tray icon, and
        /// ConfirmPhoneConnection reuses an entry to reconnect.
        /// </summary>
        private static Dictionary<PodPhone2.iPhone, PodPhone2.ConnectEventArgs> phoneArgs = new Dictionary<PodPhone2.iPhone,PodPhone2.ConnectEventArgs>();
        /// <summary>
        /// Bundle identifier to display name for each mounted phone; a phone with an entry gets the
        /// change-mount-point submenu in the tray.
        /// </summary>
        private static Dictionary<PodPhone2.iPhone, Dictionary<string, string>> phoneApps = new Dictionary<PodPhone2.iPhone, Dictionary<string,string>>();
        /// <summary>
        /// One-shot flag: the next successful MountDisk opens Explorer on the new drive and clears
        /// it.
        /// </summary>
        private static Boolean revealAfterMounting = false;
        private PodPhone2.PodPhoneManager podPhoneManager;
        private ArrayList connectedDevices = new ArrayList();

        /// <summary>
        /// Loaded from the bytesUsedInDemo registry value in the constructor; 0 when the value is
        /// absent.
        /// </summary>
        public static long totalBytesTransferedOffDevice;
        /// <summary>
        /// True when the JaJPEnabled registry value is present; it controls whether the Language
        /// menu is shown.
        /// </summary>
        public static bool jaJPEnabled;

        /// <summary>
        /// Chooses the thread culture from the saved language, picking and saving one the first
        /// time. The constructor calls it before InitializeComponent, because ApplyResources looks
        /// up text by the current UI culture, so the culture has to be set first.
        /// </summary>
        private void setLanguageVariables()
        {
            RegistryKey reg = Registry.CurrentUser.OpenSubKey(REGISTRY_PATH, true);
            if (reg == null)
                reg = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);

            // Only the presence of the value matters; its contents are not used.
            jaJPEnabled = ((string)reg.GetValue("JaJPEnabled")) != null;
            reg.Close();

            // An empty setting means no language has been chosen yet. Example: flag absent and
            // current culture de-DE gives the stored value de-DE; flag present gives ja-JP
            // whatever the culture.
            if (Phone_Disk.Properties.Settings.Default.selectedLanguage == "")
            {
                if (jaJPEnabled)
                {
                    Phone_Disk.Properties.Settings.Default.selectedLanguage = "ja-JP";
                }
                else
                {
                    Phone_Disk.Properties.Settings.Default.selectedLanguage = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
                }
                Phone_Disk.Properties.Settings.Default.Save();
            }


            MPCrashReporter.LogViewer.LogEvent("Using localization: " + Phone_Disk.Properties.Settings.Default.selectedLanguage);
            CultureInfo theCultureInfo = new CultureInfo(Phone_Disk.Properties.Settings.Default.selectedLanguage);
            // UI culture selects localized resources; culture governs number and date formatting.
            // Both are set on this thread only.
            System.Threading.Thread.CurrentThread.CurrentUICulture = theCultureInfo;
            System.Threading.Thread.CurrentThread.CurrentCulture = theCultureInfo;
        }

        /// <summary>
        /// Order matters: culture, then controls, then crash handlers, update check, demo counter,
        /// and registration state. The device manager, and with it mounting, is started only after
        /// the registration and demo checks.
        /// </summary>
        public Form1()
        {
            MPCrashReporter.LogViewer.LogEvent(string.Format("Starting Phone Disk v{0}", Application.ProductVersion));
            this.setLanguageVariables();

            InitializeComponent();

            // Hidden unless the registry flag is set; the tray menu applies the same rule each
            // time it opens.
            languageToolStripMenuItem.Visible = jaJPEnabled;

            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            MPUpdater.Updater myUpdater = new MPUpdater.Updater();

            myUpdater.checkUrlForUpdate(URL_UPGRADE_PAGE);

            // The updater may ask to quit. The message loop has not started yet, so the form
            // closes as soon as it is shown; the rest of the constructor still runs.
            if (myUpdater.shouldCloseProgram == true)
            {
                // Makes the close from the Shown handler skip hide-to-tray in Form1_FormClosing
                // and unmount instead.
                closeFromMenu = true;
                Shown += delegate { Close(); };
            }

            RegistryKey reg = Registry.CurrentUser.OpenSubKey(REGISTRY_PATH, true);
            if (reg == null) reg = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH);

            // The value goes through ToString and long.Parse, so a stored string or number both
            // load; the default 0 becomes "0" and parses to 0.
            totalBytesTransferedOffDevice = long.Parse(reg.GetValue("bytesUsedInDemo", 0).ToString());
            reg.Close();

            form1CommonInstance = this;

            // Calls Preferences.Autorun(false) only when no autorun entry exists and the first-run
            // setting is still true.
            if (!Preferences.hasAutorunEntry())
                if (Phone_Disk.Properties.Settings.Default.isFirstRun == true)
                    Preferences.Autorun(false);
            registerToolStripMenuItem.Visible = !RegisterDlg.RegistrationStatusCheck();

            // Registered, or unregistered with time left, starts the device manager. Otherwise
            // none is created here and phoneConnected is never hooked up, so phones are ignored
            // until displayUIAsRegistered starts one.
            if (RegisterDlg.RegistrationStatusCheck() == true || RegisterDlg.hasDemoPeriodExpired() == false)
            {
                isCrippled = false;
                initDeviceManager();
            }
            else
            {
                isCrippled = true;
            }

            // Unregistered copies show the popup; the remaining-bytes update goes through
            // UnregisteredVersionPopup.sharedInstance rather than through the new instance.
            if (RegisterDlg.RegistrationStatusCheck() == false)
            {
                (new UnregisteredVersionPopup()).Show();
                UnregisteredVersionPopup.sharedInstance.updateTotalBytesRemainingInDemo();
            }

            // With registration true, isCrippled is already false from the branch above, so
            // displayUIAsRegistered does not create a second manager.
            displayUIAsRegistered(RegisterDlg.RegistrationStatusCheck());
            RegisterDlg.addNewestRunDateToRegistry();
        }
        /// <summary>
        /// Sets isCrippled before calling displayUIAsRegistered, so the call there never creates a
        /// device manager. Crippling then unmounts every drive through Unmount('\0').
        /// </summary>
        public void doCripple(bool willCripple)
        {
            isCrippled = willCripple;
            displayUIAsRegistered(!willCripple);
            if(willCripple == true)
            {
                Unmount('\0');
            }
        }
        /// <summary>
        /// Shows the purchase and registration items only when unregistered, and appends the
        /// unregistered tag to the title. Example: demo expired, user registers; isCrippled is true
        /// and the argument true, so the manager is created and isCrippled cleared.
        /// </summary>
        public void displayUIAsRegistered(bool displayAsRegistered)
        {
            buyRegistrationCodeToolStripMenuItem1.Visible = !displayAsRegistered;
            enterRegistrationCodeToolStripMenuItem.Visible = !displayAsRegistered;
            buyREgistrationCodeToolStripMenuItem.Visible = !displayAsRegistered;
            registerToolStripMenuItem.Visible = !displayAsRegistered;
            String theText = Phone_Disk.LocalizedResources.txtPhoneDisk;
            if (displayAsRegistered == false)
                theText += " - " + Phone_Disk.LocalizedResources.txtUnregistered;
            this.Text = theText;
            if(isCrippled == true && displayAsRegistered == true)
            {
                initDeviceManager();
                isCrippled = false;
            }

        }

        /// <summary>
        /// Each call builds a new manager with phoneConnected and phoneDisconnected as its
        /// callbacks and replaces the one held in podPhoneManager.
        /// </summary>
        public void initDeviceManager()
        {
            podPhoneManager = new PodPhone2.PodPhoneManager(new PodPhone2.ConnectEventHandler(phoneConnected),
                                                            new PodPhone2.ConnectEventHandler(phoneDisconnected));
        }

        /// <summary>
        /// phoneArgs counts connected phones whether mounted or not, so one connected but unmounted
        /// phone still gives the coloured icon; none gives the gray one.
        /// </summary>
        private void updateTrayIcon()
        {
            if (phoneArgs.Count > 0)
                notifyIcon1.Icon = Phone_Disk.Properties.Resources.phonedisk;
            else
                notifyIcon1.Icon = Phone_Disk.Properties.Resources.gray;

        }

        /// <summary>
        /// Manager callback for a new device. It opens the phone, registers it as unmounted, picks
        /// a free letter, then mounts either the mount point saved for this device or the default
        /// connection labelled with the device name.
        /// </summary>
        public void phoneConnected(object sender, PodPhone2.ConnectEventArgs args)
        {
            MPCrashReporter.LogViewer.LogEvent("device detected.");

            if (isCrippled == true)
                return;
            // Builds the phone object from the event arguments; a failed connection is only logged
            // and the phone is not added to any map.
            PodPhone2.iPhone myPhone = new PodPhone2.iPhone(args, false);

            if (!myPhone.IsConnected)
            {
                MPCrashReporter.LogViewer.LogEvent("device connection failed.");
            }
            else
            {
                // A space means no free letter. The phone is still recorded in deviceStatus and
                // phoneArgs, so it appears in the tray as unmounted.
                char theDeviceLetter = GetSpareDriveLetter();

                deviceStatus[myPhone] = false;
                phoneArgs[myPhone] = args;
                if (theDeviceLetter == ' ')
                {
                    MPCrashReporter.LogViewer.LogEvent("Error - No drive letter available.");
                }
                else
                {
                    bool mountedToPreviousPoint = false;

                    // Saved entries are "deviceID;bundleID;label", written by
                    // deviceToolStripMenuItem_Click. The first entry starting with this device's
                    // ID is used and the loop then stops, whether or not the remount worked.
                    if (Phone_Disk.Properties.Settings.Default.reMountLastPoint)
                    {
                        string myDevID = myPhone.deviceID;
                        System.Collections.Specialized.StringCollection mountPoints = Phone_Disk.Properties.Settings.Default.lastMountPoints;
                        if (mountPoints != null)
                        {
                            foreach (string point in mountPoints)
                            {
                                if (point.StartsWith(myDevID))
                                {
                                    String[] components = point.Split(';');
                                    if (components.Length >= 3)
                                    {
                                        String bundleID = components[1];
                                        // When the saved identifier is one of the two listed, it
                                        // is replaced by the one the useAFC2ifAvailable setting
                                        // picks now, so a change of that setting applies to
                                        // remounts too.
                                        if (bundleID == "com.apple.afc" || bundleID == "com.apple.afc2")
                                        {
                                            bundleID = "com.apple.afc";
                                            if (Phone_Disk.Properties.Settings.Default.useAFC2ifAvailable)
                                                bundleID = "com.apple.afc2";
                                        }

                                        String label = components[2];
                                        MPCrashReporter.LogViewer.LogEvent("Attempting to connect to " + bundleID);
                                        // If the bundle connection fails, mountedToPreviousPoint
                                        // stays false and the default mount below runs instead.
                                        if (myPhone.connectToBundleIfNeeded(bundleID))
                                        {
                                            MPCrashReporter.LogViewer.LogEvent("Successfully connected to " + bundleID);
                                            MountDisk(theDeviceLetter, label, myPhone, false);
                                            mountedToPreviousPoint = true;
                                        }
                                        else
                                        {
                                            MPCrashReporter.LogViewer.LogEvent("Connecting to " + bundleID + " failed.");
                                        }
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    if (!mountedToPreviousPoint)
                    {
                        MPCrashReporter.LogViewer.LogEvent("Connecting device to new mount point");
                        // The default path connects with the setting's choice and uses the device
                        // name as the label; MountProc then adds no suffix because label and name
                        // match.
                        myPhone.ConnectToPhone(Phone_Disk.Properties.Settings.Default.useAFC2ifAvailable);
                        MountDisk(theDeviceLetter, myPhone.deviceName, myPhone, false);
                    }
                }
                // Runs after any successful connection, including when no letter was free or the
                // mount did not start.
                updateTrayIcon();
            }
        }

        public void phoneDisconnected(object sender, PodPhone2.ConnectEventArgs args)
        {
            MPCrashReporter.LogViewer.LogEvent("device disconnected.");

            // Stays '\0' when no mounted drive matches the event; the device is then only
            // taken out of the maps.
            char theLetter = '\0';

            // The break right after Unmount matters: Unmount removes this key from devices, and
            // moving the enumerator on after that change would throw.
            foreach (char theDriveLetter in devices.Keys)
            {
                PodPhone2.iPhone iDevice = devices[theDriveLetter];
                if (iDevice.eventArgsContainDeviceHandle(args) == true)
                {
                    theLetter = theDriveLetter;
                    Unmount(theDriveLetter);
                    // Only the matching device has its drive unmounted.
                    phoneArgs.Remove(iDevice);
                    break;
                }
            }
            if (theLetter == '\0')
            {
                // Unmounted phones are only in phoneArgs and deviceStatus; removing from phoneArgs
                // inside the loop is why it breaks at once.
                foreach (PodPhone2.iPhone iDevice in phoneArgs.Keys)
                {
                    if (iDevice.eventArgsContainDeviceHandle(args) == true)
                    {
                        deviceStatus.Remove(iDevice);
                        phoneArgs.Remove(iDevice);
                        break;
                    }
                }
            }

            updateTrayIcon();
        }
        /// <summary>
        /// Thread body started by MountDisk, so the caller does not wait for DokanMain. data must
        /// be a dictionary with "letter" (char), "label" (string) and "phone".
        /// </summary>
        public static void MountProc(Object data)
        {
            Dictionary<string, object> values = data as Dictionary<string, object>;
            PodPhone2.iPhone phone = (PodPhone2.iPhone)values["phone"];

            String device_tag = phone.deviceName;
            // An unknown device name is replaced by a fixed generic tag.
            if (device_tag == "Unknown")
                device_tag = "iOS Device";

            String full_label = device_tag;
            // Example: device "Phone" with label "Media" gives "Phone (Media)"; with label "Phone"
            // it stays "Phone".
            if (full_label != (string)values["label"])
                full_label += " (" + values["label"] + ")";

            Dokan.DokanOptions opts = new Dokan.DokanOptions();
            opts.DriveLetter = (char)values["letter"];
            opts.DebugMode = false;
            opts.UseStdErr = false;
            opts.VolumeLabel = full_label;
            opts.UseKeepAlive = false;
            opts.NetworkDrive = false;
            opts.UseAltStream = false;
            opts.RemovableDrive = true;
            // The volume is removable and served by a single thread, so file requests to the phone
            // are handled one at a time.
            opts.ThreadCount = 1;

            PhoneObject phoneObject = new PhoneObject(phone);

            int result = Dokan.DokanNet.DokanMain(opts, phoneObject);

            // Only negative results count as errors; one not listed keeps the generic "Mount
            // Error". The message box is shown from this worker thread.
            if (result < 0)
            {
                String mount_err = "Mount Error";
                switch(result)
                {
                    case Dokan.DokanNet.DOKAN_ERROR:
                        mount_err = "Phone Disk encountered a mounting error";
                        break;
                    case Dokan.DokanNet.DOKAN_DRIVE_LETTER_ERROR:
                        mount_err = "Phone Disk was unable to mount to the target drive letter";
                        break;
                    case Dokan.DokanNet.DOKAN_DRIVER_INSTALL_ERROR:
                        mount_err = "Phone Disk encountered an install error";
                        break;
                    case Dokan.DokanNet.DOKAN_START_ERROR:
                        mount_err = "Phone Disk encountered an error launching a driver.  You may need to restart your computer to resolve this issue.";
                        break;
                    case Dokan.DokanNet.DOKAN_MOUNT_ERROR:
                        mount_err = "Phone Disk encountred a mount error when attempting to assign a drive letter";
                        break;
                }
                MPCrashReporter.LogViewer.LogEvent(mount_err);
                MessageBox.Show(mount_err);
            }
        }
        /// <summary>
        /// Probes the link by listing the root directory. Any exception counts as invalid: it is
        /// logged and, when requested, the connection-limit message is shown.
        /// </summary>
        private bool connectionIsValid(PodPhone2.iPhone iDevice, bool showErrDialog)
        {
            bool btVal = false;
            try
            {
                Array myArr = iDevice.GetDirectories("/", true);
                MPCrashReporter.LogViewer.LogEvent(myArr.ToString());
                btVal = true;
            }
            catch (Exception x)
            {
                MPCrashReporter.LogViewer.LogEvent(x.ToString());
                if (showErrDialog == true)
                {
                    System.Windows.Forms.MessageBox.Show(Phone_Disk.LocalizedResources.txtErrorConnectionLimitReachedMessage, Phone_Disk.LocalizedResources.txtErrorConnectionLimitReachedTitle);
                }

            }
            return btVal;
        }
        /// <summary>
        /// Checks the link, starts MountProc on a new thread, and records the drive, status and app
        /// list without waiting for MountProc's result. Returns false only when the probe fails,
        /// leaving all maps untouched.
        /// </summary>
        private bool MountDisk(char driveLetter, string label, PodPhone2.iPhone phone, bool showErrorDialog)
        {
            MPCrashReporter.LogViewer.LogEvent(String.Format("Mounting {0} at {1}", label, driveLetter));

            if (connectionIsValid(phone, showErrorDialog) == false)
            {
                MPCrashReporter.LogViewer.LogEvent("Error mounting device.  Connection is not valid.");
                return false;
            }

            theDriveLetter = driveLetter;
            theVolumeLabel = label;

            Thread MountThread = new Thread(MountProc);

            Dictionary<string, object> argz = new Dictionary<string, object>();
            argz["letter"] = driveLetter;
            argz["label"] = label;
            argz["phone"] = phone;

            MountThread.Start(argz);

            devices[driveLetter] = phone;
            deviceStatus[phone] = true;

            // A null bundle list gives an empty app map; each bundle shows its CFBundleName when
            // it has one, or else its identifier.
            Dictionary<string, object> appBundles = phone.AppBundles();
            Dictionary<string, string> apps = new Dictionary<string, string>();

            if (appBundles != null)
            {
                foreach (string bundle in appBundles.Keys)
                {
                    Dictionary<string, object> bundleData = appBundles[bundle] as Dictionary<string, object>;
                    String bundleName;
                    if (bundleData.ContainsKey("CFBundleName"))
                        bundleName = bundleData["CFBundleName"] as string;
                    else
                        bundleName = bundle;

                    apps.Add(bundle, bundleName);
                }
            }
            // Stored even when empty, so the tray still offers the Media mount point for this
            // phone.
            phoneApps[phone] = apps;

            if (revealAfterMounting == true)
            {
                revealAfterMounting = false;
                // Opens Explorer on the drive root, e.g. "E:" for letter E.
                Process.Start("explorer.exe", driveLetter.ToString() + ":");
            }

            return true;
        }
        /// <summary>
        /// '\0' (or any value not above zero) means every letter in devices, each unmounted as
        /// its own letter is. A specific letter must be a key in devices, or the lookup throws.
        /// </summary>
        private void Unmount(char letter)
        {
            if (letter > 0)
            {
                // Looks up the phone before removing the letter, so phoneApps and deviceStatus can
                // be cleared for it.
                PodPhone2.iPhone phone = devices[letter];
                Dokan.DokanNet.DokanUnmount(letter);
                devices.Remove(letter);
                phoneApps.Remove(phone);
                deviceStatus.Remove(phone);
            }
            else
            {
                // Iterates a copy of the keys because each recursive call removes its letter from
                // devices.
                foreach (char theLetter in new List<char>(devices.Keys))
                {
                    Unmount(theLetter);
                }
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
            Unmount('\0');
        }
        /// <summary>
        /// Returns the first letter from C to Y whose root, e.g. "E:\", is not among the logical
        /// drives; A, B and Z are never offered. Example: C:\ and D:\ in use gives 'E'. All taken
        /// gives ' '.
        /// </summary>
        private char GetSpareDriveLetter()
        {
            String[] drives = Directory.GetLogicalDrives();

            for (char letter = 'C'; letter < 'Z'; ++letter)
            {
                String ltr = String.Format("{0}:\\", letter);
                bool mounted = false;
                foreach (String drive in drives)
                {
                    if (ltr == drive)
                    {
                        mounted = true;
                        break;
                    }
                }
                if (!mounted) return letter;
            }
            return ' ';
        }
        /// <summary>
        /// The form starts minimized; it is brought up only when showMainScreen is set, otherwise
        /// hidden to the tray. Setting the check box raises CheckedChanged only if its state
        /// changes, which then saves the same value.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            if (Phone_Disk.Properties.Settings.Default.showMainScreen == true)
            {
                checkBox1.Checked = Phone_Disk.Properties.Settings.Default.showMainScreen;
                WindowState = FormWindowState.Normal;
                Show();
                Focus();
                Refresh();
            }
            else
            {
                Hide();
            }
            // An unregistered copy with an expired demo must register now; if the dialog ends
            // still unregistered, closeFromMenu makes the close unmount rather than hide.
            if (RegisterDlg.RegistrationStatusCheck() == false && RegisterDlg.hasDemoPeriodExpired() == true)
            {
                MessageBox.Show(Phone_Disk.LocalizedResources.txtRegistrationExpiredMessage);
                new RegisterDlg().ShowDialog();
                if (RegisterDlg.RegistrationStatusCheck() == false)
                {
                    closeFromMenu = true;
                    this.Close();
                }
            }
        }
        /// <summary>
        /// Modal and owned by this form; registration state is read again by whoever needs it
        /// afterwards.
        /// </summary>
        private void register()
        {
            new RegisterDlg().ShowDialog(this);
        }
        private void preferences()
        {
            Preferences dialog = new Preferences();
            dialog.ShowDialog(this);
        }
        private void gotoWebsite()
        {
            Utilities.launchWebsite("http://www.vendor.example/index.php" + Utilities.utmString());
        }
        private void buynow()
        {
            Utilities.launchWebsite("http://www.vendor.example/store2.php" + Utilities.utmString());
        }
        private void visitWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gotoWebsite();
        }
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            preferences();
        }

        /// <summary>
        /// Unlike the startup check, a request to quit here ends the application directly with
        /// Application.Exit.
        /// </summary>
        private void manualUpdateCheck()
        {
            MPUpdater.Updater myUpdater = new MPUpdater.Updater();

            myUpdater.manualUpdateCheck(URL_UPGRADE_PAGE);

            if (myUpdater.shouldCloseProgram == true)
            {
                Application.Exit();
            }
        }

        private void checkForupdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            manualUpdateCheck();
        }
        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            register();
        }
        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }
        private void button2_Click(object sender, EventArgs e)
        {
            buynow();

        }
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            manualUpdateCheck();
        }
        private void preferencesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            preferences();
        }
        private void buyREgistrationCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            buynow();
        }
        private void btnRegister_Click(object sender, EventArgs e)
        {
            register();
        }
        private void enterRegistrationCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            register();
        }
        /// <summary>
        /// Brings the hidden or minimized window back in front.
        /// </summary>
        private void welcomeScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Visible = true;
            WindowState = FormWindowState.Normal;
            this.BringToFront();
        }
        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutBox dialog = new AboutBox();
            dialog.ShowDialog(this);
        }
        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Utilities.launchWebsite("http://www.vendor.example/support.php" + Utilities.utmString());
        }
        /// <summary>
        /// Marks the close as a real quit so Form1_FormClosing unmounts instead of hiding.
        /// </summary>
        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            closeFromMenu = true;
            Close();
        }
        /// <summary>
        /// True means the next close really quits. Only the Exit menu item and button1 reset it to
        /// false.
        /// </summary>
        private bool closeFromMenu = false;
        /// <summary>
        /// With hideToTray set and closeFromMenu false, the close is cancelled and the window
        /// hidden; otherwise every drive is unmounted. Example: setting on, window closed with its
        /// X button, the form hides and drives stay mounted.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Phone_Disk.Properties.Settings.Default.hideToTrayClickingClose == true)
            {
                if (closeFromMenu == false)
                {
                    Hide();
                    e.Cancel = true;
                    return;
                }
            }
            Unmount('\0');

        }
        /// <summary>
        /// A hidden form is made visible; a visible but minimized one is restored.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            if (Visible == false)
                Visible = true;
            else
            {
                if (WindowState == FormWindowState.Minimized)
                    WindowState = FormWindowState.Normal;
            }
            this.BringToFront();

        }
        /// <summary>
        /// Sets closeFromMenu to false, so with hide-to-tray on this only hides the window; with it
        /// off the form closes and unmounts.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            closeFromMenu = false;
            Close();
        }
        /// <summary>
        /// Rebuilds the device items between separators 3 and 4 every time the menu opens. Old
        /// items, including the designer's placeholder, are collected first and removed in a second
        /// pass so the collection is not changed during the loop.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            languageToolStripMenuItem.Visible = jaJPEnabled;

            // Get rid of all existing device menu items
            ArrayList menuItemsToKill = new ArrayList();
            bool startKilling = false;
            int toolStripSeparator3Index = 0;
            for (int i = 0; i < contextMenuStrip1.Items.Count; ++i)
            {
                ToolStripItem itm = contextMenuStrip1.Items[i];
                if (itm == toolStripMenuItem3)
                {
                    startKilling = true;
                    // Insert position just after separator 3; new items go there and it advances
                    // so devices appear in deviceStatus order.
                    toolStripSeparator3Index = i + 1;
                    continue;
                }
                if (itm == toolStripMenuItem4)
                    break;
                if (startKilling)
                {
                    menuItemsToKill.Add(itm);
                }
            }
            foreach (object obj in menuItemsToKill)
            {
                ToolStripItem itm = obj as ToolStripItem;
                contextMenuStrip1.Items.Remove(itm);
            }

            // Create new device menu items
            startKilling = false;
            // No known phone gives a single disabled placeholder item.
            if (deviceStatus.Count == 0)
            {
                ToolStripMenuItem tsi = new ToolStripMenuItem(Phone_Disk.LocalizedResources.txtNoDeviceConnected, null, null, "noIPhonesConnectedToolStripMenuItem");
                tsi.Enabled = false;
                contextMenuStrip1.Items.Insert(toolStripSeparator3Index, tsi);
            }
            else
            {
                for (int i = 0; i < contextMenuStrip1.Items.Count; ++i)
                {
                    ToolStripItem itm = contextMenuStrip1.Items[i];
                    if (itm == toolStripMenuItem3)
                    {
                        startKilling = true;
                        break;
                    }
                }
                foreach (PodPhone2.iPhone phone in deviceStatus.Keys)
                {
                    String deviceName = phone.deviceName;
                    // Item names are the device name plus a suffix; deviceToolStripMenuItem_Click
                    // compares these names to choose the action. Two phones with the same name
                    // would give identical names.
                    ToolStripMenuItem deviceMenuItem = new ToolStripMenuItem(deviceName, null, null, deviceName);
                    deviceMenuItem.Tag = phone;
                    ToolStripMenuItem explore = new ToolStripMenuItem(Phone_Disk.LocalizedResources.txtRevealInExplorer, null, null, deviceName + "_explorer");
                    ToolStripMenuItem mountPointsitem = new ToolStripMenuItem(Phone_Disk.LocalizedResources.txtChangeMountPoint, null, null, "_mountPoint");
                    // The click handler takes the phone from OwnerItem.Tag, so every menu that
                    // owns clickable items (device item, mount-point menu, Apps submenu) carries
                    // the phone as its Tag.
                    mountPointsitem.Tag = phone;
                    ToolStripMenuItem mount = new ToolStripMenuItem(Phone_Disk.LocalizedResources.txtMountDevice, null, null, deviceName + "_mount");
                    ToolStripMenuItem unmount = new ToolStripMenuItem(Phone_Disk.LocalizedResources.txtUnmountDevice, null, null, deviceName + "_unmount");
                    // Mount is offered only while unmounted; Unmount and Reveal only while
                    // mounted.
                    mount.Enabled = !deviceStatus[phone];
                    unmount.Enabled = deviceStatus[phone];
                    explore.Enabled = unmount.Enabled;
                    explore.Click += new System.EventHandler(this.deviceToolStripMenuItem_Click);
                    mount.Click += new System.EventHandler(this.deviceToolStripMenuItem_Click);
                    unmount.Click += new System.EventHandler(this.deviceToolStripMenuItem_Click);

                    if(phoneApps.ContainsKey(phone))
                    {
                        Dictionary<string, string> apps = phoneApps[phone];

                        ToolStripMenuItem media = new ToolStripMenuItem("Media", null, null, "media_mountPoint");
                        media.Click += new System.EventHandler(this.deviceToolStripMenuItem_Click);
                        media.Image = Phone_Disk.Properties.Resources.computerIcon16x16;
                        // Mount-point items carry the bundle identifier as Tag; the handler
                        // connects to it and saves it in lastMountPoints.
                        media.Tag = "com.apple.afc";
                        mountPointsitem.DropDownItems.Add(media);

                        if (phone.IsJailbreak)
                        {
                            ToolStripMenuItem realRoot = new ToolStripMenuItem("Real-Root (AFC2)", null, null, "media_mountPoint");
                            realRoot.Click += new System.EventHandler(this.deviceToolStripMenuItem_Click);
                            realRoot.Image = Phone_Disk.Properties.Resources.computerIcon16x16;
                            realRoot.Tag = "com.apple.afc2";
                            mountPointsitem.DropDownItems.Add(realRoot);

                        }

                        ToolStripMenuItem appsSubMenu = new ToolStripMenuItem("Apps");
                        mountPointsitem.DropDownItems.Add(appsSubMenu);

                        appsSubMenu.Tag = phone;
                        foreach (string id in apps.Keys)
                        {
                            ToolStripMenuItem appMenuItem = new ToolStripMenuItem(apps[id], null, null, id + "_mountPoint");
                            appMenuItem.Click += new System.EventHandler(this.deviceToolStripMenuItem_Click);
                            appMenuItem.Tag = id;
                            appMenuItem.Image = Phone_Disk.Properties.Resources.AppStoreIcon16x16;
                            appsSubMenu.DropDownItems.Add(appMenuItem);

                        }
                    }

                    deviceMenuItem.DropDownItems.Add(explore);
                    if (phoneApps.ContainsKey(phone))
                        deviceMenuItem.DropDownItems.Add(mountPointsitem);
                    deviceMenuItem.DropDownItems.Add(mount);
                    deviceMenuItem.DropDownItems.Add(unmount);
                    contextMenuStrip1.Items.Insert(toolStripSeparator3Index, deviceMenuItem);
                    ++toolStripSeparator3Index;
                }
            }
        }
        /// <summary>
        /// Handles every dynamic device item. It finds the phone through the owner's Tag and its
        /// current drive letter by reference in devices, which stays '\0' when the phone is not
        /// mounted, then branches on the item's name.
        /// </summary>
        private void deviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem control = (ToolStripMenuItem)sender;
            PodPhone2.iPhone phone = (PodPhone2.iPhone)control.OwnerItem.Tag;
            String deviceName = phone.deviceName;
            char letter = '\0';
            foreach (char theLetter in devices.Keys)
            {
                if (phone == devices[theLetter])
                {
                    letter = theLetter;
                    break;
                }
            }
            if (control.Name == deviceName + "_explorer")
            {
                Process.Start("explorer.exe", letter.ToString() + ":");
            }
            else if (control.Name == deviceName + "_mount")
            {

                // A fresh mount takes the first free letter and opens Explorer once it has
                // mounted.
                letter = GetSpareDriveLetter();
                revealAfterMounting = true;
                MountDisk(letter, deviceName, phone, true);
            }
            else if (control.Name == deviceName + "_unmount")
            {
                // This item is enabled only when mounted, so the letter is normally found; with
                // '\0' Unmount would unmount every drive.
                Unmount(letter);
            }
            else if (control.Name.EndsWith("_mountPoint"))
            {
                // Switching mount point unmounts the current drive, connects to the chosen bundle
                // and remounts on the same letter, labelled with the item's text.
                revealAfterMounting = true;
                Unmount(letter);
                String appBundleIdentifier = (string)control.Tag;
                if (phone.connectToBundleIfNeeded(appBundleIdentifier) == false)
                {
                    System.Windows.Forms.MessageBox.Show(Phone_Disk.LocalizedResources.txtErrorConnectionLimitReachedMessage, Phone_Disk.LocalizedResources.txtErrorConnectionLimitReachedTitle);
                }
                else
                {
                    MountDisk(letter, control.Text, phone, true);

                    String deviceID = phone.deviceID;

                    System.Collections.Specialized.StringCollection mountPoints = Phone_Disk.Properties.Settings.Default.lastMountPoints;
                    if (mountPoints == null)
                        mountPoints = new System.Collections.Specialized.StringCollection();

                    // Remove old if the device is in the list already
                    foreach (String point in mountPoints)
                    {
                        // Drops the first entry for this device; the break is needed because
                        // removing from the collection during foreach would break the enumerator.
                        if (point.StartsWith(deviceID))
                        {
                            mountPoints.Remove(point);
                            break;
                        }
                    }

                    // Example: device ID abc123, Tag com.apple.afc, text Media gives
                    // "abc123;com.apple.afc;Media", the form phoneConnected parses.
                    mountPoints.Add(deviceID + ";" + control.Tag + ";" + control.Text);

                    Phone_Disk.Properties.Settings.Default.lastMountPoints = mountPoints;
                    Phone_Disk.Properties.Settings.Default.Save();
                }
            }

        }
        /// <summary>
        /// Reconnects with the stored connect arguments, so the phone must have a phoneArgs entry;
        /// the reconnect message is logged even after a failure.
        /// </summary>
        private void ConfirmPhoneConnection(PodPhone2.iPhone phone)
        {
            if (phone.ConnectToPhone(phoneArgs[phone], false) == false)
            {
                MPCrashReporter.LogViewer.LogEvent("Error connecting to device");
            }
            MPCrashReporter.LogViewer.LogEvent(String.Format("Reconnect to phone - {0}", phone.deviceName));
        }
        /// <summary>
        /// Saved at once; Form1_Shown reads it at the next start.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            Phone_Disk.Properties.Settings.Default.showMainScreen = checkBox1.Checked;
            Phone_Disk.Properties.Settings.Default.Save();
        }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox dialog = new AboutBox();
            dialog.ShowDialog(this);
        }
        private void quitProgramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            closeFromMenu = true;
            Close();
        }
        /// <summary>
        /// Like the Exit menu item: with hide-to-tray on this only hides the window.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            closeFromMenu = false;
            Close();
        }
        private void visitPhoneDisksHomePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.launchWebsite("http://www.vendor.example/phonedisk/" + Utilities.utmString());
        }

        private void buyRegistrationCodeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Utilities.launchWebsite("http://www.vendor.example/store2.php" + Utilities.utmString());
        }

        /// <summary>
        /// Only saves the choice; setLanguageVariables applies it at the next start, which is why a
        /// restart is requested.
        /// </summary>
        private void changeSetLanguage(string language)
        {
            Phone_Disk.Properties.Settings.Default.selectedLanguage = language;
            Phone_Disk.Properties.Settings.Default.Save();
            MessageBox.Show("Please restart Phone Disk for these settings to take effect.");
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            changeSetLanguage("en-US");
        }

        private void 日本JapaneseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            changeSetLanguage("ja-JP");
        }
    }

}
