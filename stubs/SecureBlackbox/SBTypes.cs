// Stand-in for SecureBlackbox (SBTypes): the progress callback that Foxhunt.Core's FtpClient handles.
namespace SBTypes
{
    /// <summary>
    /// Total is -1 when the size is not asked of the server; setting Cancel stops the transfer.
    /// </summary>
    public delegate void TSBProgressEvent(object Sender, long Total, long Current, ref bool Cancel);
}
