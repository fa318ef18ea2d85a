/*
 * Exposes a connected device's file system as a Dokan drive. The Dokan driver calls the
 * DokanOperations methods with backslash paths; each method converts the path to the device's
 * forward-slash form through ConvertPath and forwards the request to the shared iphoneObj.
 * CreateFile opens an iPhoneFile and stores it in info.Context, ReadFile, WriteFile and
 * FlushFileBuffers work on that stored stream, and CloseFile closes it and clears the context, so
 * a file must pass through CreateFile before its data is touched. Listings and file information
 * build FileInformation records whose times come from the device's st_mtime value, and failures
 * are caught and returned as negated Dokan error codes instead of being thrown.
 */
using Dokan;

using System;
using System.IO;

using PodPhone2;
using MPCrashReporter;
using System.Collections;
using System.Collections.Generic;




namespace Phone_Disk
{
    /// <summary>
    /// Holds one device object for its whole lifetime and sends every operation through it. The
    /// state for each open handle lives in the DokanFileInfo that Dokan passes back, not in fields
    /// of this class.
    /// </summary>
    class PhoneObject : DokanOperations
    {

        /// <summary>
        /// The body is empty, so no Debug call in this class writes anything, but each call site
        /// still evaluates its format arguments.
        /// </summary>
        private void Debug(string format, params object[] args)
        {
        }

        /// <summary>
        /// The device that every operation reads from and writes to. It is assigned once, in the
        /// constructor.
        /// </summary>
        iPhone iphoneObj;

        public PhoneObject(iPhone thisIPhone)
        {
            iphoneObj = thisIPhone;
        }

        #region Implementation of DokanOperations

        string fileReading = null;

        /// <summary>
        /// Each entry is matched as a substring of the raw backslash path and is case-sensitive,
        /// which is why both casings of the autorun name are listed. A name such as \.svnignore
        /// also matches the \.svn entry.
        /// </summary>
        string[] filters = new string[] { "\\.svn\\entries" , "\\.svn" , "AutoRun.inf" , "desktop.ini" , "autorun.inf"};


        public int CreateFile(
            string filename,
            FileAccess access,
            FileShare share,
            FileMode mode,
            FileOptions options,
            DokanFileInfo info)
        {

            // Filtered names are reported as absent before any device call is made, so these
            // probes never reach the device.
            foreach (string str in filters)
            {
                if (filename.Contains(str))
                    return -DokanNet.ERROR_FILE_NOT_FOUND;
            }
            string thepath = ConvertPath(filename);
            // Each call opens its own stream, so calls on other threads never hand on theirs.
            iPhoneFile theFileStream = null;


            try { 
                // A directory gets no stream. Context is cleared, and later ReadFile and WriteFile
                // calls see IsDirectory and return success without touching any data.
                if (iphoneObj.IsDirectory(thepath)) {
                    info.IsDirectory = true;
                    info.Context = null;
                } else {
                    // If Dokan already marked this handle as a directory but the device path is
                    // not one, nothing is opened and success is returned with Context unchanged.
                    if (!info.IsDirectory) {
                        switch (mode)
                        {
                            case FileMode.Open:
                                Debug("Open - {0} ", filename);

                                if (!iphoneObj.Exists(thepath))
                                    return -DokanNet.ERROR_FILE_NOT_FOUND;

                                // A request without write access uses OpenRead. Any request that
                                // includes write access goes through Open with the requested mode.
                                if ((access & FileAccess.Write) == 0)
                                    theFileStream = iPhoneFile.OpenRead(iphoneObj , thepath);
                                else
                                    theFileStream = iPhoneFile.Open(iphoneObj, thepath, mode);

                                break;
                            case FileMode.CreateNew:
                                Debug("Create New - {0}", filename);
                                // CreateNew must fail on an existing path, so existence is checked
                                // before OpenWrite can touch it.
                                if (iphoneObj.Exists(thepath))
                                { 
                                    Debug("Create New {0} exists", filename);
                                    return -DokanNet.ERROR_ALREADY_EXISTS;
                                }


                                theFileStream = iPhoneFile.OpenWrite(iphoneObj, thepath);
                                break;
                            case FileMode.Create:
                                Debug("Create -{0}", filename);

                                // Unlike CreateNew, Create makes no existence check here, and the
                                // path goes straight to OpenWrite.
                                theFileStream = iPhoneFile.OpenWrite(iphoneObj, thepath);
                                break;

                            // OpenOrCreate, Truncate and Append all pass the mode unchanged to
                            // iPhoneFile.Open.
                            case FileMode.OpenOrCreate:
                                Debug("OpenOrCreate - {0}", filename);
                                theFileStream = iPhoneFile.Open(iphoneObj, thepath, mode);
                                break;
                            case FileMode.Truncate:
                                Debug("Truncate - {0}", filename);
                                theFileStream = iPhoneFile.Open(iphoneObj, thepath, mode);
                                break;
                            case FileMode.Append:
                                Debug("Append - {0}", filename);
                                theFileStream = iPhoneFile.Open(iphoneObj, thepath, mode);
                                break;
                            // Any other FileMode value gets a generic error, and nothing is stored
                            // in Context.
                            default:
                                Debug("Error    unknow filemode {0} - {1}", mode, filename);
                                return -DokanNet.ERROR_ERROR;
                        }
                        // From here until CloseFile runs, the stream belongs to this handle.
                        info.Context = theFileStream;
                        Debug("CreateFile:  - {0}   FileMode: {1}", filename, mode);
                    }
                }
            }
            catch (Exception e)
            {
                Debug("CreateFile: {0} - {1}\n", e.Message, filename);
                // Any exception from the device calls above is reported as file-not-found,
                // whatever its cause.
                return -DokanNet.ERROR_FILE_NOT_FOUND;
            }

            return DokanNet.DOKAN_SUCCESS;
        }

        public int OpenDirectory(
            string filename,
            DokanFileInfo info)
        {
            string thepath = ConvertPath(filename);

            try
            {
                // The root "\" is accepted even when IsDirectory does not report it, so the drive
                // root always opens.
                if (iphoneObj.IsDirectory(thepath) || filename == "\\")
                    info.IsDirectory = true;
                else
                    return -DokanNet.ERROR_FILE_NOT_FOUND;

                Debug("OpenDirectory: {0} ", filename);
            }
            catch (Exception e)
            {
                Debug("OpenDirectory: {0}  - {1}", e.Message, filename);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int CreateDirectory(
            string filename,
            DokanFileInfo info)
        {
            string thepath = ConvertPath(filename);

            try
            {
                Debug("CreateDirectory - {0}", filename);

                // An existing file or directory at the path yields ERROR_ALREADY_EXISTS before any
                // creation is attempted.
                if (iphoneObj.Exists(thepath))
                    return -DokanNet.ERROR_ALREADY_EXISTS;

                // A false return from CreateDirectory is mapped to an invalid-name error, and so
                // is any exception.
                if (!iphoneObj.CreateDirectory(thepath))
                    return -DokanNet.ERROR_INVALID_NAME;


            }
            catch (Exception e)
            {
                Debug("CreateDirectory: {0} - {1}", e.Message, filename);
                return -DokanNet.ERROR_INVALID_NAME;
            }

            return DokanNet.DOKAN_SUCCESS;
        }
        

    

        public int Cleanup(
            string filename,
            DokanFileInfo info)
        {
            Debug("Cleanup: {0}", filename);
            // The stream is left open here. Closing it is done only in CloseFile.
            if (info.Context != null)
            {
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int CloseFile(
            string filename,
            DokanFileInfo info)
        {
            
            Debug("CloseFile: {0}", filename);

            // Context is cleared after closing, so a repeated CloseFile on the same info finds
            // null and closes nothing.
            if (info.Context != null)
            {
                iPhoneFile iFile = (iPhoneFile)info.Context;
                iFile.Close();
            }
            info.Context = null;
            return DokanNet.DOKAN_SUCCESS;
        }

        public int ReadFile(
            string filename,
            byte[] buffer,
            ref uint readBytes,
            long offset,
            DokanFileInfo info)
        {
            // This is the stream stored by CreateFile. Directories and handles with no context
            // return success and leave readBytes untouched.
            iPhoneFile stream = info.Context as iPhoneFile;

            if (info.IsDirectory || info.Context == null)
                return DokanNet.DOKAN_SUCCESS;
            try
            {
                // Position is set on every call because each read names its own offset. Read asks
                // for up to buffer.Length bytes, and readBytes takes its return value, which can
                // be fewer, for example 1000 when only 1000 bytes remain past the offset in a
                // 4096-byte request.
                stream.Position = offset;
                readBytes = (uint)stream.Read(buffer, 0, buffer.Length);

                Debug("ReadFile: {0} , Offset - {1}, ReadBytes - {1}\n", filename , offset , readBytes);


                // While Form1.isRegistered is false, each read adds the full buffer length to
                // Form1.totalBytesTransferedOffDevice and then calls
                // updateTotalBytesRemainingInDemo on the shared popup.
                if (Form1.isRegistered == false)
                {
                    Form1.totalBytesTransferedOffDevice += buffer.Length;
                    UnregisteredVersionPopup.sharedInstance.updateTotalBytesRemainingInDemo();
                }
            }
            catch (Exception e)
            {
                Debug("ReadFile: {0} - {1}\n", e.Message, filename);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int WriteFile(
            string filename,
            byte[] buffer,
            ref uint writtenBytes,
            long offset,
            DokanFileInfo info)
        {
            
            iPhoneFile stream = info.Context as iPhoneFile;

            if (info.IsDirectory || info.Context == null)
                return DokanNet.DOKAN_SUCCESS;
            try
            {
                Debug("Write File: {0} buffer length: {1}", filename, buffer.Length);
                // The stream is positioned at the requested offset first, so writes can land
                // anywhere in the file rather than only at its end.
                stream.Position = offset;

                Debug("Write File - offset changed: {0}", offset);

                // The written count comes from how far Position moved, not from buffer.Length.
                // Writing 4096 bytes at offset 8192 moves Position from 8192 to 12288, which gives
                // 4096.
                long bef = stream.Position;
                stream.Write(buffer, 0, buffer.Length);

                Debug("Write File - buffer written");

                writtenBytes = (uint)(stream.Position - bef);

                Debug("Write - {0} - offset: {1}  written bytes: {2}", filename, offset, writtenBytes);
            }
            catch (Exception e)
            {
                Debug("WriteFile : {0} -  {1}", e.Message, filename);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int FlushFileBuffers(
            string filename,
            DokanFileInfo info)
        {
            if (info.Context != null)
            {
                iPhoneFile stream = info.Context as iPhoneFile;
                // Flush is called only when a stream is stored. A directory or an empty context
                // returns success without any device call.
                stream.Flush();
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int GetFileInformation(
            string filename,
            FileInformation fileinfo,
            DokanFileInfo info)
        {
            string thepath = ConvertPath(filename);
            try
            {
                // The branch is chosen by the IsDirectory flag set earlier by CreateFile or
                // OpenDirectory, not by a new query to the device.
                if(info.IsDirectory)
                {
                    fileinfo.Attributes = System.IO.FileAttributes.Directory;

                    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                    // Only st_mtime is read from the info dictionary, and the creation, write and
                    // access times all receive that one value.
                    Dictionary<string, string> dirInfo = iphoneObj.GetFileInfo(thepath);

                    long mtime = 0;
                    if(dirInfo.ContainsKey("st_mtime"))
                        mtime = Int64.Parse(dirInfo["st_mtime"]);

                    // st_mtime is read as nanoseconds since the 1970 epoch, and integer
                    // division keeps whole seconds: 1500000000123456789 / 1000000000 = 1500000000.
                    // A missing key leaves mtime at 0, so the time falls back to the epoch itself.
                    fileinfo.CreationTime =  epoch.AddSeconds(mtime / 1000000000);
                    fileinfo.LastWriteTime = fileinfo.CreationTime;
                    fileinfo.LastAccessTime = fileinfo.CreationTime;
                    // The last segment: "\\DCIM\\100APPLE" yields "100APPLE".
                    fileinfo.FileName = Path.GetFileName(filename);

                    // Path.GetFileName returns "" for the root, which keeps its own name.
                    if (filename == "\\")
                        fileinfo.FileName = "\\";

                    if (fileinfo.FileName.StartsWith("."))
                        fileinfo.Attributes |= FileAttributes.Hidden;
                }
                else
                {
                    // A file starts as Normal, and a name beginning with a dot has Hidden added
                    // below.
                    fileinfo.Attributes = System.IO.FileAttributes.Normal; 

                    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    Dictionary<string, string> fileInfo = iphoneObj.GetFileInfo(thepath);

                    long mtime = 0;
                    if (fileInfo.ContainsKey("st_mtime"))
                        mtime = Int64.Parse(fileInfo["st_mtime"]);

                    fileinfo.CreationTime = epoch.AddSeconds(mtime / 1000000000);
                    fileinfo.LastWriteTime = fileinfo.CreationTime;
                    fileinfo.LastAccessTime = fileinfo.CreationTime;
                    fileinfo.FileName = Path.GetFileName(filename);

                    if (fileinfo.FileName.StartsWith("."))
                        fileinfo.Attributes |= FileAttributes.Hidden;

                    // Length is filled only in this file branch, so directories keep whatever
                    // Length the record already holds.
                    fileinfo.Length = (long)iphoneObj.FileSize(thepath);
                    
                }
            }
            catch (Exception e)
            {
                Debug("GetFileInformation: {0} - {1}\n", e.Message, filename);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int FindFiles(
            string filename,
            ArrayList files,
            DokanFileInfo info)
        {
            string thepath = ConvertPath(filename);

            try
            {
                // The settings flag is passed to the device, which uses it to filter the listing.
                // The Hidden attribute below is set separately for any name starting with a dot.
                string[] SubFolderList = iphoneObj.GetDirectories(thepath, Phone_Disk.Properties.Settings.Default.showHiddenFilesAndFolders);


                // Directories are added before files, and each entry gets its own GetFileInfo
                // call. Files also get one FileSize call each, so a listing of n entries costs at
                // least n device queries.
                foreach (string subfolder in SubFolderList)
                {
                    FileInformation fi = new FileInformation();
                    fi.Attributes = FileAttributes.Directory;

                    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                    // Entry paths are built by joining the converted directory path and the entry
                    // name with "/".
                    Dictionary<string, string> dirInfo = iphoneObj.GetFileInfo(thepath + "/" + subfolder);

                    long mtime = 0;
                    if (dirInfo.ContainsKey("st_mtime"))
                        mtime = Int64.Parse(dirInfo["st_mtime"]);


                    fi.CreationTime = epoch.AddSeconds(mtime  / 1000000000);
                    fi.LastWriteTime = fi.CreationTime;
                    fi.LastAccessTime = fi.CreationTime;
                    fi.FileName = subfolder;

                    if (subfolder.StartsWith("."))
                        fi.Attributes |= FileAttributes.Hidden;

                    files.Add(fi);
                }

                string[] Files = iphoneObj.GetFiles(thepath, Phone_Disk.Properties.Settings.Default.showHiddenFilesAndFolders);

                foreach (string fileToAdd in Files)
                {
                    FileInformation fi = new FileInformation();
                    fi.Attributes = FileAttributes.Normal;

                    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

                    Dictionary<string, string> fileInfo = iphoneObj.GetFileInfo(thepath + "/" + fileToAdd);

                    long mtime = 0;
                    if (fileInfo.ContainsKey("st_mtime"))
                        mtime = Int64.Parse(fileInfo["st_mtime"]);

                    // This uses the same nanosecond-to-second division as GetFileInformation, and
                    // a missing st_mtime gives the 1970 epoch.
                    fi.CreationTime = epoch.AddSeconds(mtime / 1000000000);
                    fi.LastWriteTime = fi.CreationTime;
                    fi.LastAccessTime = fi.CreationTime;
                    fi.FileName = fileToAdd;

                    if (fileToAdd.StartsWith("."))
                        fi.Attributes |= FileAttributes.Hidden;

                    fi.Length = (long)iphoneObj.FileSize(thepath + "/" + fileToAdd);
                    
                    files.Add(fi);
                }

            }
            catch (Exception e)
            {
                // A failure on any single entry ends the whole listing with an error, but the
                // entries already added stay in files.
                Debug(e.Message);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        /// <summary>
        /// Attribute changes are reported as successful without being sent to the device.
        /// </summary>
        public int SetFileAttributes(
            string filename,
            FileAttributes attr,
            DokanFileInfo info)
        {
            return DokanNet.DOKAN_SUCCESS;
        }

        /// <summary>
        /// Time changes are likewise accepted and reported as successful without any device call.
        /// </summary>
        public int SetFileTime(
            string filename,
            DateTime ctime,
            DateTime atime,
            DateTime mtime,
            DokanFileInfo info)
        {
            return DokanNet.DOKAN_SUCCESS;
        }

        public int DeleteFile(
            string filename,
            DokanFileInfo info)
        {
            try
            { 
                string thepath = ConvertPath(filename);


                // Success is returned unless DeleteFile throws, because its return value is not
                // checked.
                iphoneObj.DeleteFile(thepath, false);


            }
            catch (Exception e)
            {
                Debug("DeleteFile - {0} - {1}", e.Message, filename);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int DeleteDirectory(
            string filename,
            DokanFileInfo info)
        {
            try
            {
                string thepath = ConvertPath(filename);

                // A false result from DeleteDirectory becomes ERROR_ERROR. From here on,
                // exceptions are written to LogViewer rather than passed to Debug.
                if (iphoneObj.DeleteDirectory(thepath, true, null, false))
                    return DokanNet.DOKAN_SUCCESS;

                return -DokanNet.ERROR_ERROR;
            }
            catch (Exception e)
            {
                LogViewer.LogEvent(e.ToString());
                return -DokanNet.ERROR_ERROR;
            }
        }

        public int MoveFile(
            string filename,
            string newname,
            bool replace,
            DokanFileInfo info)
        {
            try
            {
                string thepath = ConvertPath(filename);
                string newthepath = ConvertPath(newname);

                // Both names are converted to device form before Rename is called. The replace
                // argument is not passed on.
                iphoneObj.Rename(thepath, newthepath);
            }
            catch (Exception e)
            {
                LogViewer.LogEvent(e.ToString());
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int SetEndOfFile(
            string filename,
            long length,
            DokanFileInfo info)
        {
            try
            {
                // Only the path conversion runs here, and length is not applied. Success is
                // returned unless the conversion throws.
                string path = ConvertPath(filename);
            }
            catch (Exception e)
            {
                LogViewer.LogEvent(e.ToString());
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int SetAllocationSize(
            string filename,
            long length,
            DokanFileInfo info)
        {
            try
            {
                // Same pattern as SetEndOfFile, except that only the exception message is logged,
                // not the full exception text.
                string path = ConvertPath(filename);
            }
            catch (Exception e)
            {
                LogViewer.LogEvent(e.Message);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;

        }

        public int LockFile(
            string filename,
            long offset,
            long length,
            DokanFileInfo info)
        {
            // Lock and unlock requests succeed without any device call, so byte ranges are never
            // actually reserved.
            return DokanNet.DOKAN_SUCCESS;
        }

        public int UnlockFile(
            string filename,
            long offset,
            long length,
            DokanFileInfo info)
        {
            return DokanNet.DOKAN_SUCCESS;
        }

        public int GetDiskFreeSpace(
            ref ulong freeBytesAvailable,
            ref ulong totalBytes,
            ref ulong totalFreeBytes,
            DokanFileInfo info)
        {
            try
            {
                // Both capacities are cast to ulong, and totalFreeBytes is reported as equal to
                // freeBytesAvailable.
                totalBytes = (ulong)iphoneObj.getTotalDeviceCapacity();
                freeBytesAvailable = (ulong)iphoneObj.getFreeDeviceCapacity();
                totalFreeBytes = freeBytesAvailable;
            }
            catch (Exception e)
            {
                LogViewer.LogEvent(e.Message);
                return -DokanNet.ERROR_ERROR;
            }
            return DokanNet.DOKAN_SUCCESS;
        }

        public int Unmount(DokanFileInfo info)
        {
            // Unmount only reports success, and any open streams are left to their own CloseFile
            // calls.
            return DokanNet.DOKAN_SUCCESS;
        }
        #endregion

        /// <summary>
        /// The device uses forward slashes, so \DCIM\100APPLE becomes /DCIM/100APPLE and the root \
        /// becomes /.
        /// </summary>
        private string ConvertPath(string path)
        {
            return path.Replace("\\", "/");
        }

        /// <summary>
        /// Performs the same conversion as ConvertPath, but as a static method that can be called
        /// without an instance.
        /// </summary>
        public static string FormatPath(string path)
        {
            return path.Replace("\\", "/");
        }
    }
}
