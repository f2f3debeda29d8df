using System;
using System.Diagnostics;
using System.Diagnostics.PerformanceData;
using System.IO;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.Core
{
    /// <summary>
    /// Disk IO tools for recorded data files
    /// </summary>
    public class DiskTools
    {
        /// <summary>
        /// 1024 bytes
        /// </summary>
        public static readonly long aKB = 1024;

        /// <summary>
        /// 1024 Kilobytes
        /// </summary>
        public static readonly long bMB = (1024 * aKB);

        /// <summary>
        /// 1024 Megabytes
        /// </summary>
        public static readonly long cGB = (1024 * bMB);

        // Log4Net for class full of static methods
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("DiskTools");

        /// <summary>
        /// Erases files from containing folder path p that were last written in a given Date Range inclusive of start and end dates
        /// </summary>
        /// <param name="p"> folder path to search</param>
        /// <param name="min">earliest date to match</param>
        /// <param name="max">latest date to match</param>
        public static void EraseFilesByCreationDate(string p, DateTime min, DateTime max)
        {
            // Any failure, such as a missing folder or a locked file, stops the remaining
            // deletions and is only logged. Files deleted before the failure stay deleted.
            try
            {
                var dir = new DirectoryInfo(p);

                // Matches on LastWriteTime, with both bounds inclusive, across all subfolders. The
                // list is materialised before any file is deleted.
                var filesToDelete = (from fi in dir.GetFiles("*.*", SearchOption.AllDirectories)
                                     where fi.LastWriteTime >= min && fi.LastWriteTime <= max
                                     select fi).ToList();



                foreach (var f in filesToDelete)
                {
                    f.Delete();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Couldn't delete files scheduled for deletion from RT DVR mode", ex);
            }

            return;
        }

        /// <summary>
        /// Erases the earliest files from containing folder path p, but only enough files such that folder size is below the stated limit
        /// </summary>
        /// <param name="p">folder path</param>
        /// <param name="gbLimit">size limit in gigabytes - as a double to allow for fractions</param>
        public static void EraseFilesOverSizeLimitByDate(string p, double gbLimit)
        {

            try
            {
                // The cast drops fractional bytes. For example, a limit of 2.5 GB becomes 2.5 *
                // 1073741824 = 2684354560 bytes.
                long byteLimit = (long)(gbLimit * cGB);
                long byteSize = GetDirectorySize(p);

                if (byteSize > byteLimit)
                {
                    var dir = new DirectoryInfo(p);
                    // Files from all subfolders are ordered oldest first by last write time.
                    var orderedFilesList = (from fi in dir.GetFiles("*.*", SearchOption.AllDirectories)
                                            orderby fi.LastWriteTime
                                            select fi).ToList();

                    // Deletes five files at a time and rescans after each batch, so the folder can
                    // end up to five files below the limit. The loop stops once fewer than five
                    // files remain, so up to four of the newest files are kept even when the
                    // folder is still over the limit.
                    while (byteSize > byteLimit && orderedFilesList.Count >= 5)
                    {

                        var filesToDeleteBatch = orderedFilesList.Take(5);

                        foreach (var f in filesToDeleteBatch)
                        {
                            f.Delete();
                        }

                        if (orderedFilesList.Count >= 5)
                        {
                            orderedFilesList.RemoveRange(0, 5);
                        }

                        // Rescans the whole tree. If the scan fails, GetDirectorySize returns 0,
                        // which also ends the loop.
                        byteSize = GetDirectorySize(p);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Couldn't delete files exceeding the RT recording size limit", ex);
            }

        }

        /// <summary>
        /// Erases files from a given folder whose name contains the requested string - case sensitive
        /// </summary>
        /// <param name="p">folder path</param>
        /// <param name="search">search string</param>
        public static void EraseFilesWithFilenameContaining(string p, string search)
        {

            try
            {
                var dir = new DirectoryInfo(p);

                // Contains is an ordinal, case-sensitive match. A null search throws inside the
                // try, so it is only logged.
                var filesToDelete = (from fi in dir.GetFiles("*.*", SearchOption.AllDirectories)
                                     where fi.Name.Contains(search)
                                     select fi).ToList();

                foreach (var fi in filesToDelete)
                {
                    fi.Delete();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("Couldn't delete files", ex);
            }
        }

        /// <summary>
        /// Process Free Disk Space as long bytes - Subtracting a buffer - use int to avoid overflow
        /// </summary>
        /// <param name="bufferInGB"></param>
        /// <returns></returns>
        public static long GetAdjustedFreeDiskSpace(int bufferInGB)
        {
            // bufferInGB is widened to long because cGB is long, so a buffer of 10 gives
            // 10737418240 bytes without int overflow. The result is negative when free space is
            // smaller than the buffer.
            return GetFreeDiskSpace() - (bufferInGB * cGB);
        }

        /// <summary>
        /// Gets the Directory Size, safely returning 0 bytes for any exception
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static long GetDirectorySize(string p)
        {
            try
            {
                // Any exception, such as a missing folder or denied access, returns 0, so callers
                // cannot tell an empty folder from an unreadable one.
                string[] files = Directory.GetFiles(p, "*.*", SearchOption.AllDirectories);
                long size = 0;
                foreach (string name in files)
                {
                    FileInfo info = new FileInfo(name);
                    size += info.Length;
                }
                return size;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Process Free Disk Space for Windows Drive - Windows / C.. C:\ - Return bytes
        /// </summary>
        /// <returns></returns>
        public static long GetFreeDiskSpace()
        {
            // Takes the root of the system folder, such as "C:\". This must equal DriveInfo.Name
            // exactly to match. Returns 0 when no drive matches.
            var windir = Environment.GetFolderPath(Environment.SpecialFolder.System);
            var root = Path.GetPathRoot(windir);

            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.Name == root)
                {
                    return drive.AvailableFreeSpace;
                }
            }
            return 0;
        }

        /// <summary>
        /// Process Total Disk Storage Space for Installation drive (Windows / C..) 
        /// </summary>
        /// <returns>bytes as long</returns>
        public static long GetTotalDiskSpace()
        {
            var windir = Environment.GetFolderPath(Environment.SpecialFolder.System);
            var root = Path.GetPathRoot(windir);

            foreach (var drive in DriveInfo.GetDrives())
            {
                // Uses a prefix match here, whereas GetFreeDiskSpace requires an exact name match.
                if (root.StartsWith(drive.Name))
                {
                    return drive.TotalSize;
                }
            }
            return 0;

        }

        /// <summary>
        /// Overload - Prints bytes converted to GB
        /// </summary>
        /// <param name="gb"></param>
        /// <returns></returns>
        public static string PrintBytes(double gb)
        {
            // Converts GB to whole bytes, dropping any fraction. For example, 1.5 becomes
            // 1610612736 bytes, which prints as "1.5 GB".
            return PrintBytes((long)(gb * cGB));
        }

        /// <summary>
        /// Gets a human friendly representation of bytes namely GB, MB, or KB depending on size.
        /// Shows 1 Decimal Place of precision.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string PrintBytes(long bytes)
        {
            // Units are tested largest first. For example, 1536 bytes prints "1.5 KB". Anything
            // under 1024 bytes, including negatives, prints "0 KB". The decimal separator follows
            // the current culture.
            double rGigaBytes = 1.0 * bytes / cGB;
            double rMegaBytes = 1.0 * bytes / bMB;
            double rKiloBytes = 1.0 * bytes / aKB;
            if (rGigaBytes >= 1)
                return string.Format("{0:0.0} GB", rGigaBytes);
            if (rMegaBytes >= 1)
                return string.Format("{0:0.0} MB", rMegaBytes);
            if (rKiloBytes >= 1)
                return string.Format("{0:0.0} KB", rKiloBytes);
            return string.Format("0 KB");
        }


    }
}
