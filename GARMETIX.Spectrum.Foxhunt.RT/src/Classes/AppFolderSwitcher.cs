using System;
using System.IO;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
    /// <summary>
    /// Moves the data an earlier release kept under its own folder name into the current data folder.
    /// </summary>
    public static class AppFolderSwitcher
    {
        /// <summary>
        /// Moves every file and folder of LocalApplicationData/oldAppName into newPath, leaving
        /// anything newPath already holds, then removes the old folder once it is empty. Nothing
        /// happens when the old folder does not exist.
        /// </summary>
        public static void MovePaths(string oldAppName, string newPath)
        {
            string oldPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), oldAppName);
            if (!Directory.Exists(oldPath) || Path.GetFullPath(oldPath).TrimEnd(Path.DirectorySeparatorChar) == Path.GetFullPath(newPath).TrimEnd(Path.DirectorySeparatorChar))
                return;

            Directory.CreateDirectory(newPath);
            foreach (string file in Directory.GetFiles(oldPath))
            {
                string target = Path.Combine(newPath, Path.GetFileName(file));
                if (!File.Exists(target))
                    File.Move(file, target);
            }
            foreach (string dir in Directory.GetDirectories(oldPath))
            {
                string target = Path.Combine(newPath, Path.GetFileName(dir));
                if (!Directory.Exists(target))
                    Directory.Move(dir, target);
            }

            if (Directory.GetFileSystemEntries(oldPath).Length == 0)
                Directory.Delete(oldPath);
        }
    }
}
