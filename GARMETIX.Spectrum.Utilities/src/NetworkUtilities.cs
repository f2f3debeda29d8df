namespace GARMETIX.Spectrum.Utilities
{
    using System;
    using System.DirectoryServices.ActiveDirectory;
    using System.IO;
    using System.Net;
    using System.Security.Principal;

    /// <summary>
    /// This class provides utility functions for checking network availability and retrieving domain information.
    /// </summary>
    public static class NetworkUtilities
    {
        /// <summary>
        /// Sets the security protocol used by System.Net.ServicePointManager to TLS 1.0, TLS 1.1 and TLS 1.2.
        /// </summary>
        public static void SetSecurityProtocol()
        {
            // Replaces the process-wide setting, so it applies to every later request made through
            // ServicePointManager and drops any protocol not listed here.
            System.Net.ServicePointManager.SecurityProtocol =
                SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Checks whether the internet connection is available by sending a request to Google's website.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the internet connection is available; otherwise, <c>false</c>.
        /// </returns>
        public static bool isInternetAvailable()
        {
            try
            {
                using (var client = new WebClient())
                {
                    // Opening the response stream is enough; nothing is read. Any failure,
                    // including DNS, proxy or timeout, yields false instead of throwing.
                    using (client.OpenRead("http://www.google.com"))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the name of the current user's domain.
        /// </summary>
        /// <returns>
        /// The name of the current user's domain.
        /// </returns>
        public static string GetCurrentUserDomain()
        {
            // Never throws: on failure the returned text is a message, not a domain name, so
            // callers cannot tell the two apart by type.
            try
            {
                // Check if the current user is in a domain
                if (IsUserInDomain())
                {
                    using (var domain = Domain.GetCurrentDomain())
                    {
                        return domain.Name;
                    }
                }
                else
                {
                    return "The user is not part of a domain.";
                }
            }
            catch (ActiveDirectoryOperationException)
            {
                return "Domain controller is not accessible.";
            }
            catch (Exception ex)
            {
                return $"Error: {ex.Message}";
            }
        }

        /// <summary>
        /// Check if the current user is part of a domain.
        /// </summary>
        /// <returns><c>true</c> if the user is in a domain; otherwise, <c>false</c>.</returns>
        private static bool IsUserInDomain()
        {
            try
            {
                // Retrieve the domain name from the current identity
                string? domain = WindowsIdentity.GetCurrent()
                    .Name.Split(['\\'])[0];

                // Check if the domain name is not empty and not the same as the machine name
                return !string.IsNullOrEmpty(domain) &&
                       !domain.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether GARMETIX node of the network.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the node of the network is GARMETIX; otherwise, <c>false</c>.
        /// </value>
        public static bool isGarmetixNetwork
        {
            get
            {
                const string URI = "https://intranet.example";
                // Each read of this property sends a fresh request to the intranet host.
                var garmetixReq = (HttpWebRequest) WebRequest.Create(URI);
                garmetixReq.Method = "POST";
                garmetixReq.ContentType = "application/x-www-form-urlencoded";
                try
                {
                    var garmetixResp = (HttpWebResponse) garmetixReq.GetResponse();
                    var sr = new StreamReader(garmetixResp.GetResponseStream());
                    var data = sr.ReadToEnd();
                }
                catch (WebException)
                {
                    // Any WebException, such as a failed name lookup, timeout, refused connection or
                    // HTTP error status, yields false. Other exception types propagate.
                    return false;
                }
                return true;
            }
        }

        [System.Flags]
        private enum MySecurityProtocolType
        {
            /// <summary>
            /// Specifies the Secure Socket Layer (SSL) 3.0 security protocol. SSL 3.0 has been superseded by the Transport Layer Security (TLS) protocol and is provided for backward compatibility only.
            /// </summary>
            Ssl3 = 48, // 0x00000030

            /// <summary>
            /// Specifies the Transport Layer Security (TLS) 1.0 security protocol. The TLS protocol is defined in IETF RFC 2246.
            /// </summary>
            Tls = 192, // 0x000000C0

            /// <summary>
            /// Specifies the Transport Layer Security (TLS) 1.1 security protocol. The TLS protocol is defined in IETF RFC 4346.
            /// </summary>
            Tls11 = 768, // 0x00000300

            /// <summary>
            /// Specifies the Transport Layer Security (TLS) 1.2 security protocol. The TLS protocol is defined in IETF RFC 5246.
            /// On systems where the Transport Layer Security (TLS) 1.2 is not available, this value is ignored.
            /// </summary>
            Tls12 = 3072, // 0x00000C00
        }
    }
}
