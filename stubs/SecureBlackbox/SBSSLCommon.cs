// Stand-in for SecureBlackbox (SBSSLCommon): the TLS mode that Foxhunt.Core's FtpClient sets.
namespace SBSSLCommon
{
    public enum TSBSSLMode
    {
        /// <summary>TLS from the first byte of the control connection (used only when UseSSL is set).</summary>
        smImplicit
    }
}
