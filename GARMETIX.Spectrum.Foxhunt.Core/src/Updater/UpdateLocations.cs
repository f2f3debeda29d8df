/*
 * Holds the update download locations and the changelog entry names that UpdateChecker reads.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
    public static class UpdateLocations
    {
        public static readonly string BasePath = "https://updates.example/files/";
		/// <summary>
		/// An UpdateFeedUrl entry in the application settings replaces the default support archive
		/// path built from BasePath.
		/// </summary>
		public static readonly string FHSupportPath = System.Configuration.ConfigurationManager.AppSettings["UpdateFeedUrl"] ?? BasePath + "FHSupport.zip";
		public static readonly string FoxhuntChangelog = "FoxhuntChangeLog.txt";
		public static readonly string FoxhuntRTChangelog = "FoxhuntRTChangeLog.txt";
        public static readonly string ExeBasePath = "https://share.example/:u:/s/team/";
        public static readonly string DownloadTag = "&download=1";

        /// <summary>
        /// UpdateChecker sets this when a changelog starts with a file name, and it stays null
        /// until then.
        /// </summary>
        public static string TeamsUpdateDownloadPath;

        /// <summary>
        /// Joins ExeBasePath, the given name and DownloadTag in that order, with nothing added
        /// between them.
        /// </summary>
        public static string BuildExeFilePath (string filename)
        {
            return ExeBasePath + filename + DownloadTag;
        }
	}
}
