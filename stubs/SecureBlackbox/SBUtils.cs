// Stand-in for SecureBlackbox (SBUtils): the licence call and the transfer modes that Foxhunt.Core's FtpClient uses.
namespace SBUtils
{
    public static class __Global
    {
        /// <summary>
        /// Takes the key and unlocks nothing: the stand-in has no licensed features to open.
        /// </summary>
        public static void SetLicenseKey(string key)
        {
        }
    }

    public enum TSBFileTransferMode
    {
        /// <summary>Replaces the local file from the first byte.</summary>
        ftmOverwrite,
        /// <summary>Keeps the local file and writes the download after its last byte.</summary>
        ftmAppendToEnd
    }
}
