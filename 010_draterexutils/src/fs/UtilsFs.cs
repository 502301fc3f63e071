/*
 * File-system helpers for a Windows desktop program: listing directory files, probing whether a
 * file is held open, classifying drives, checking UNC existence under a time limit, and fetching
 * shell thumbnails. IsNetworkDrive and IsDriveReady both resolve the drive through GetDriveInfo.
 * FileExistsWithTimeout runs CheckPathFunction on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using Microsoft.WindowsAPICodePack.Shell;
using System.Windows.Forms;

namespace draterex.utils.fs
{
    public static class UtilsFs
    {
        public enum Ext
        {
            xlsx = 1,
            png = 2
        };

        /// <summary>
        /// Returns null, not an empty list, when the directory is missing. Otherwise the names are
        /// sorted with the default culture-aware comparison, and withExtension false turns "a.png"
        /// into "a".
        /// </summary>
        public static List<string> GetDirectoryFilesList(string dirPath, string searchFilter = "*.png", bool withExtension = true)
        {
            if (Directory.Exists(dirPath) == false) return null;

            var di = new DirectoryInfo(dirPath);
            var files = di.GetFiles(searchFilter);
            List<String> retVal = new List<String>();

            if (files != null && files.Length > 0)
            {
                foreach (FileInfo file in files)
                {
                    if (withExtension)
                    {
                        retVal.Add(file.Name);
                    }
                    else
                    {
                        retVal.Add(System.IO.Path.GetFileNameWithoutExtension(file.Name));
                    }
                }
            }

            di = null;
            files = null;

            retVal.Sort();
            return retVal;
        }

        /// <summary>
        /// Проверяет занят ли файл какими-либо процессами.
        /// </summary>
        /// <param name="fileFullPathName">Полное имя проверяемого файла.</param>
        /// <returns>Если файл занят - true, иначе - false.</returns>
        public static bool FileIsLocked(string fileFullPathName)
        {
            bool bResult = false;
            FileStream fs = null;
            try // Если файл занят может возникнуть исключение.
            {
                fs = new FileStream(fileFullPathName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                bResult = true; // true - файл занят.
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
                fs = null;
            }
            return bResult;
        }

        /// <summary>
        /// Check the selected path is network drive (if network path)
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        public static bool IsNetworkDrive(string sPath)
        {
            System.Diagnostics.Debug.Assert(sPath != null);
            string sRootDir = System.IO.Path.GetPathRoot(sPath);
            if (sRootDir.StartsWith(@"\\")) return true;
            if (GetDriveInfo(sPath).DriveType.ToString() == "Network") return true;
            return false;
        }

        /// <summary>
        /// The path need not exist, since only its root directory is used. IsNetworkDrive returns
        /// before calling this for UNC roots, because DriveInfo is built for lettered drives.
        /// </summary>
        public static DriveInfo GetDriveInfo(string path)
        {
            FileInfo fi = new FileInfo(path);
            DriveInfo di = new DriveInfo(fi.Directory.Root.FullName);
            return di;
        }

        public static bool IsDriveReady(string sPath)
        {
            return GetDriveInfo(sPath).IsReady;
        }

        /// <summary>
        /// Only UNC paths use the worker thread, since a check against an unreachable server can
        /// block for a long time, and local paths call File.Exists directly. With the default 3000
        /// ms, a server that has not answered within 3 seconds reports false, the same as a missing
        /// file.
        /// </summary>
        public static bool FileExistsWithTimeout(string path, int timeout = 3000)
        {
            if (path.StartsWith(@"\\"))
            {
                bool retValue = true;
                bool exists = false;
                // exists is written by the worker and read only after Join reports that the thread
                // finished, so the value read is final.
                Thread fileCheck = new Thread(() => exists = CheckPathFunction(path));
                fileCheck.Start();
                bool finished = fileCheck.Join(timeout);
                if (!finished)
                {
                    retValue = false;
                    fileCheck.Abort();
                }
                else
                {
                    retValue = exists;
                }
                return retValue;
            }
            else
            {
                return File.Exists(path);
            }
        }

        public static bool CheckPathFunction(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Relies on the Windows API Code Pack shell to render the extra-large thumbnail. A file
        /// that does not exist gives null instead of an exception.
        /// </summary>
        public static Bitmap GetFileThumbnail(this FileInfo fi)
        {
            if (fi.Exists)
            {
                var file = ShellFile.FromFilePath(fi.FullName);
                return file.Thumbnail.ExtraLargeBitmap;
            }
            else return null;
        }
    }
}
