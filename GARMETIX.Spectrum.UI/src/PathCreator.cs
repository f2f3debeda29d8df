/*
 * Hands out unique temporary file paths and records each one so CleanTempFiles can try to delete
 * them later. A path is a new GUID plus an extension in a per-user folder under local application
 * data. If that folder cannot be created, it falls back to the system temp folder. After five
 * extra attempts it uses Path.GetTempFileName. The list of paths is static and shared by all
 * callers.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GARMETIX.Spectrum.UI
{
    public static class PathCreator
    {
        private static readonly string Dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                                             Path.DirectorySeparatorChar + "GARMETIX" + Path.DirectorySeparatorChar + "Temp" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Grows for the life of the process; CleanTempFiles deletes files but does not remove
        /// their entries.
        /// </summary>
        private static List<string> FileNames = new List<string>();

        public static void CleanTempFiles()
        {
            foreach (var i in FileNames)
            {
                try
                {
                    // Any failure to delete a file, for example one still open elsewhere, is
                    // swallowed so the remaining files are still tried.
                    File.Delete(i);
                }
                catch { }
            }
        }

        public static string GetTempFileName()
        {
            return GetTempFileName("");
        }

        public static string GetTempFileName(string extension)
        {
            // Normalizes the extension: "" or "." become ".tmp", "csv" becomes ".csv", ".csv"
            // stays unchanged. A null extension throws on Length.
            if(extension.Length == 0 || (extension.Length == 1 && extension.StartsWith(".")))
            {
                extension = ".tmp";
            }
            if (!extension.StartsWith("."))
                extension = "." + extension;

            int attempts = 0;

            string spec = GetName(extension);
            while(File.Exists(spec) && attempts < 5)
            {
                spec = GetName(extension);
                ++attempts;
            }

            // The fallback runs whenever five regenerations happened, whether or not the fifth
            // name was free.
            if(attempts == 5)
            {
                // Path.GetTempFileName creates an empty file; it is deleted and only its name is
                // kept, with the extension swapped, so X.tmp becomes X.csv.
                string name = Path.GetTempFileName();
                try { File.Delete(name); }
                catch { }
                spec = Path.ChangeExtension(name, extension);
            }

            FileNames.Add(spec);

            return spec;
        }

        private static string GetName(string extension)
        {
            try
            {
                // CreateDirectory does nothing if the folder exists; any failure, such as no
                // access, falls through to the system temp path.
                Directory.CreateDirectory(Dir);
                return Dir + Guid.NewGuid() + extension;
            }
            catch
            {
                return Path.GetTempPath() + Guid.NewGuid() + extension;
            }
        }
    }
}
