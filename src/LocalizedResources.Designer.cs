namespace Phone_Disk {
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LocalizedResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LocalizedResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Phone_Disk.LocalizedResources", typeof(LocalizedResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap phonedisklocationPC {
            get {
                object obj = ResourceManager.GetObject("phonedisklocationPC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Change mount point.
        /// </summary>
        internal static string txtChangeMountPoint {
            get {
                return ResourceManager.GetString("txtChangeMountPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string txtClose {
            get {
                return ResourceManager.GetString("txtClose", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data transfer limit reached.
        /// </summary>
        internal static string txtDataTransferLimitReachedMsg {
            get {
                return ResourceManager.GetString("txtDataTransferLimitReachedMsg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  You have reached Phone disks data transfer limits. Please upgrade to the Premium version to continue using Phone Disk! .
        /// </summary>
        internal static string txtDataTransferLimitReachedTitle {
            get {
                return ResourceManager.GetString("txtDataTransferLimitReachedTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No Device Name.
        /// </summary>
        internal static string txtDefaultDeviceName {
            get {
                return ResourceManager.GetString("txtDefaultDeviceName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to You have reached the upper limit of connection capacity for phone disk. Please upgrade to premium version to continue using phone disk!.
        /// </summary>
        internal static string txtErrorConnectionLimitReachedMessage {
            get {
                return ResourceManager.GetString("txtErrorConnectionLimitReachedMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection limit reached.
        /// </summary>
        internal static string txtErrorConnectionLimitReachedTitle {
            get {
                return ResourceManager.GetString("txtErrorConnectionLimitReachedTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unable to launch web site..
        /// </summary>
        internal static string txtErrUnableToLaunchWebsite {
            get {
                return ResourceManager.GetString("txtErrUnableToLaunchWebsite", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mount device.
        /// </summary>
        internal static string txtMountDevice {
            get {
                return ResourceManager.GetString("txtMountDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        internal static string txtNext {
            get {
                return ResourceManager.GetString("txtNext", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No device connected.
        /// </summary>
        internal static string txtNoDeviceConnected {
            get {
                return ResourceManager.GetString("txtNoDeviceConnected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Phone Disk.
        /// </summary>
        internal static string txtPhoneDisk {
            get {
                return ResourceManager.GetString("txtPhoneDisk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Your Phone disk registration has expired. Please upgrade to premium version to continue using phone disk!.
        /// </summary>
        internal static string txtRegistrationExpiredMessage {
            get {
                return ResourceManager.GetString("txtRegistrationExpiredMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registration successful.
        /// </summary>
        internal static string txtRegistrationSuccessful {
            get {
                return ResourceManager.GetString("txtRegistrationSuccessful", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Browse device contents.
        /// </summary>
        internal static string txtRevealInExplorer {
            get {
                return ResourceManager.GetString("txtRevealInExplorer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unmount device.
        /// </summary>
        internal static string txtUnmountDevice {
            get {
                return ResourceManager.GetString("txtUnmountDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unregistered.
        /// </summary>
        internal static string txtUnregistered {
            get {
                return ResourceManager.GetString("txtUnregistered", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version :.
        /// </summary>
        internal static string txtVersion {
            get {
                return ResourceManager.GetString("txtVersion", resourceCulture);
            }
        }
    }
}
