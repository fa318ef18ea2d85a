// Stand-in for the Dokan driver and its old .NET binding (namespace Dokan), which need Windows.
// DokanMain records the drive where the system's side (DokanNet.GetDrive) can reach it and
// makes the calls Windows would make on it; it blocks until DokanUnmount takes the drive away.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Dokan
{
    public class DokanFileInfo
    {
        public bool IsDirectory;
        public object Context;
    }

    public class FileInformation
    {
        public FileAttributes Attributes;
        public DateTime CreationTime;
        public DateTime LastAccessTime;
        public DateTime LastWriteTime;
        public long Length;
        public string FileName;
    }

    public class DokanOptions
    {
        public char DriveLetter;
        public bool DebugMode;
        public bool UseStdErr;
        public string VolumeLabel;
        public bool UseKeepAlive;
        public bool NetworkDrive;
        public bool UseAltStream;
        public bool RemovableDrive;
        public ushort ThreadCount;
    }

    public interface DokanOperations
    {
        int CreateFile(string filename, FileAccess access, FileShare share, FileMode mode, FileOptions options, DokanFileInfo info);
        int OpenDirectory(string filename, DokanFileInfo info);
        int CreateDirectory(string filename, DokanFileInfo info);
        int Cleanup(string filename, DokanFileInfo info);
        int CloseFile(string filename, DokanFileInfo info);
        int ReadFile(string filename, byte[] buffer, ref uint readBytes, long offset, DokanFileInfo info);
        int WriteFile(string filename, byte[] buffer, ref uint writtenBytes, long offset, DokanFileInfo info);
        int FlushFileBuffers(string filename, DokanFileInfo info);
        int GetFileInformation(string filename, FileInformation fileinfo, DokanFileInfo info);
        int FindFiles(string filename, ArrayList files, DokanFileInfo info);
        int SetFileAttributes(string filename, FileAttributes attr, DokanFileInfo info);
        int SetFileTime(string filename, DateTime ctime, DateTime atime, DateTime mtime, DokanFileInfo info);
        int DeleteFile(string filename, DokanFileInfo info);
        int DeleteDirectory(string filename, DokanFileInfo info);
        int MoveFile(string filename, string newname, bool replace, DokanFileInfo info);
        int SetEndOfFile(string filename, long length, DokanFileInfo info);
        int SetAllocationSize(string filename, long length, DokanFileInfo info);
        int LockFile(string filename, long offset, long length, DokanFileInfo info);
        int UnlockFile(string filename, long offset, long length, DokanFileInfo info);
        int GetDiskFreeSpace(ref ulong freeBytesAvailable, ref ulong totalBytes, ref ulong totalFreeBytes, DokanFileInfo info);
        int Unmount(DokanFileInfo info);
    }

    /// <summary>
    /// A drive that DokanMain has mounted: what Windows would see under its letter.
    /// </summary>
    public class DokanDrive
    {
        public char Letter;
        public string VolumeLabel;
        public DokanOperations Operations;
        internal ManualResetEvent unmounted = new ManualResetEvent(false);
    }

    public class DokanNet
    {
        public const int DOKAN_SUCCESS = 0;
        public const int DOKAN_ERROR = -1;
        public const int DOKAN_DRIVE_LETTER_ERROR = -2;
        public const int DOKAN_DRIVER_INSTALL_ERROR = -3;
        public const int DOKAN_START_ERROR = -4;
        public const int DOKAN_MOUNT_ERROR = -5;

        // Windows' error numbers; ERROR_ERROR is its generic failure (ERROR_GEN_FAILURE).
        public const int ERROR_FILE_NOT_FOUND = 2;
        public const int ERROR_ERROR = 31;
        public const int ERROR_INVALID_NAME = 123;
        public const int ERROR_ALREADY_EXISTS = 183;

        private static Dictionary<char, DokanDrive> drives = new Dictionary<char, DokanDrive>();

        public static DokanDrive GetDrive(char letter)
        {
            lock (drives)
            {
                DokanDrive drive;
                drives.TryGetValue(char.ToUpperInvariant(letter), out drive);
                return drive;
            }
        }

        /// <summary>
        /// Only the letter, label and operations are used here. The real Dokan passes the other
        /// options, such as ThreadCount, DebugMode and RemovableDrive, to its driver and mounts a
        /// volume that Windows sees. This stub ignores those options and mounts nothing in the
        /// system.
        /// </summary>
        public static int DokanMain(DokanOptions options, DokanOperations operations)
        {
            DokanDrive drive = new DokanDrive();
            drive.Letter = char.ToUpperInvariant(options.DriveLetter);
            drive.VolumeLabel = options.VolumeLabel;
            drive.Operations = operations;
            lock (drives)
            {
                // This stub accepts any character as a drive letter. It gives
                // DOKAN_DRIVE_LETTER_ERROR only for a letter it already holds, whereas the real
                // Dokan also rejects a letter that is not valid.
                if (drives.ContainsKey(drive.Letter))
                    return DOKAN_DRIVE_LETTER_ERROR;
                drives[drive.Letter] = drive;
            }
            drive.unmounted.WaitOne();
            operations.Unmount(new DokanFileInfo());
            return DOKAN_SUCCESS;
        }

        public static int DokanUnmount(char driveLetter)
        {
            DokanDrive drive = GetDrive(driveLetter);
            if (drive == null)
                return DOKAN_ERROR;
            lock (drives)
            {
                drives.Remove(drive.Letter);
            }
            drive.unmounted.Set();
            return DOKAN_SUCCESS;
        }
    }
}
