/*
 * Opens files for reading or writing through the Win32 CreateFile call with the \\?\ prefix, which
 * lets absolute drive paths go past the usual length limit. Both methods turn slashes into
 * backslashes, add the prefix to drive paths and call CreateFile. They then turn the Win32 error
 * code into a matching .NET exception. On success they wrap the handle in a FileStream, which the
 * caller must dispose.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace CSRegFreeComServer
{
    internal class LongFilePathHelper
    {
        private const UInt32 GENERIC_READ = 0x80000000;
        private const UInt32 GENERIC_WRITE = 0x40000000;
        private const UInt32 OPEN_EXISTING = 3;
        private const UInt32 CREATE_ALWAYS = 2;
        private const UInt32 FILE_ATTRIBUTE_NORMAL = 0x80;

        /// <summary>
        /// SetLastError = true is what makes Marshal.GetLastWin32Error return the code that
        /// CreateFile set; without it the error checks below would see a stale value.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string lpFileName, UInt32 dwDesiredAccess, UInt32 dwShareMode, IntPtr lpSecurityAttributes, UInt32 dwCreationDisposition, UInt32 dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// Informacje: https://msdn.microsoft.com/en-us/library/w4byd5y4(v=vs.85).aspx#naming_conventions<br />
        ///C:\\ -> \\?\C:\\
        /// </summary>
        /// <param name="path">Path to file</param>
        public static FileStream OpenRead(string path)
        {
            // The \\?\ prefix turns off Windows path normalization, so forward slashes must become
            // backslashes here or the prefixed path would not resolve.
            path = path.Replace("/", @"\");

            // Only paths that contain a drive separator get the prefix, e.g. "C:/logs/a.txt"
            // becomes "\\?\C:\logs\a.txt"; relative paths, UNC paths and paths that already have
            // the prefix pass through unchanged.
            if (!path.StartsWith(@"\\?\") && path.Contains(@":\"))
            {
                path = @"\\?\" + path;
            }

            SafeFileHandle fileHandle = CreateFile(path, GENERIC_READ, (UInt32)FileShare.Read, IntPtr.Zero, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            // The error code is read straight after the call, before any other call can overwrite
            // it.
            int err = Marshal.GetLastWin32Error();

            if (fileHandle.IsInvalid)
            {
                int eHresult = Marshal.GetHRForLastWin32Error();

                switch (err)
                {
                    case 2: // ERROR_FILE_NOT_FOUND
                        throw new FileNotFoundException("ERROR_FILE_NOT_FOUND", path);
                    case 3: // ERROR_PATH_NOT_FOUND
                        throw new DirectoryNotFoundException("ERROR_PATH_NOT_FOUND " + path);
                    case 5: // ERROR_ACCESS_DENIED
                        throw new UnauthorizedAccessException("ERROR_ACCESS_DENIED " + path);
                    case 32: // ERROR_SHARING_VIOLATION
                        throw new IOException("ERROR_SHARING_VIOLATION " + path, eHresult);
                    default:
                        throw new IOException(path, eHresult);
                }
            }

            // The stream takes over the handle, so disposing the stream closes the file.
            return new FileStream(fileHandle, FileAccess.Read);
        }

        /// <summary>
        /// Informacje: https://msdn.microsoft.com/en-us/library/w4byd5y4(v=vs.85).aspx#naming_conventions<br />
        ///C:\\ -> \\?\C:\\
        /// </summary>
        /// <param name="path">Path to file</param>
        public static FileStream OpenWrite(string path)
        {
            path = path.Replace("/", @"\");

            if (!path.StartsWith(@"\\?\") && path.Contains(@":\"))
            {
                path = @"\\?\" + path;
            }

            // CREATE_ALWAYS creates the file or truncates an existing one, and a share mode of
            // none blocks other opens while the stream is alive.
            SafeFileHandle fileHandle = CreateFile(path, GENERIC_WRITE, (UInt32)FileShare.None, IntPtr.Zero, CREATE_ALWAYS, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            int err = Marshal.GetLastWin32Error();

            if (fileHandle.IsInvalid)
            {
                switch (err)
                {
                    case 0x00000002: //ERROR_FILE_NOT_FOUND
                        throw new FileNotFoundException("ERROR_FILE_NOT_FOUND", path);
                    case 0x00000003: //ERROR_PATH_NOT_FOUND
                        throw new DirectoryNotFoundException("ERROR_PATH_NOT_FOUND " + path);
                    case 0x00000005: //ERROR_ACCESS_DENIED
                        throw new UnauthorizedAccessException("ERROR_ACCESS_DENIED " + path);
                    case 0x00000020: //ERROR_SHARING_VIOLATION
                        throw new IOException("ERROR_SHARING_VIOLATION " + path);
                    default:
                        throw new IOException(path);
                }
            }

            return new FileStream(fileHandle, FileAccess.Write);
        }
    }
}
