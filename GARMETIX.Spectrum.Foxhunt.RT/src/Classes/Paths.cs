using System;
using System.IO;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
    /// <summary>
    /// Contains the paths to various files used by the Remote Terminal application.
    /// </summary>
    public static class Paths
    {
        /// <summary>
        /// The path to the application data folder.
        /// </summary>
        public static readonly string AppDataPath;

        /// <summary>
        /// The path to the logging event log.
        /// </summary>
        public static readonly string LoggingFilename;

        /// <summary>
        /// The path to the application configuration data.
        /// </summary>
        public static readonly string SettingsFilename;

        /// <summary>
        /// The path to the user information file.
        /// </summary>
        public static readonly string UserInformationFilename;

        /// <summary>
        /// Runs on first access to any member, so every path below is fixed for the life of the
        /// process.
        /// </summary>
        static Paths()
        {
            // This is a per-user local folder ending in a separator, so the file names below are
            // appended by plain concatenation.
            AppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar
                          + "GARMETIX" + Path.DirectorySeparatorChar
                          + "Foxhunt RT" + Path.DirectorySeparatorChar;

            // The log file sits in a Logs subfolder beside the settings files.
            LoggingFilename = AppDataPath + "Logs" + Path.DirectorySeparatorChar + "EventLog.txt";
            SettingsFilename = AppDataPath + "FoxhuntSettings.bin";
            UserInformationFilename = AppDataPath + "UserInformation.bin";
        }
    }
}
