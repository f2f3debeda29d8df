using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;

namespace GARMETIX.Spectrum.Utilities
{
    /// <summary>
    /// Class that manages retrieving file creation dates for both local files and remote files.
    /// </summary>
    public static class FileDateChecker
    {
        /// <summary>
        /// Gets the local file's last modified date.
        /// </summary>
        /// <param name="filePath">The path of the file to check.</param>
        /// <returns>Returns the last modified date of the local file, or null if an error occurs.</returns>
        public static DateTime? GetLocalFileCreationDate(string filePath)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                // Returns LastWriteTime, the last-modified time in local time, not the creation
                // time. A missing file gives null.
                if (fileInfo.Exists)
                {

                    // For Last Modified Time
                    return fileInfo.LastWriteTime;
                }
                else
                {
                    Console.WriteLine("File does not exist.");
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a bad path or denied access, becomes null after the
                // message is written to the console.
                Console.WriteLine("An error occurred while accessing the file: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets the last-modified date of a file on a web server.
        /// </summary>
        /// <param name="url">The URL of the file to check.</param>
        /// <returns>Returns the last-modified date of the remote file, or null if an error occurs.</returns>
        public static DateTime? GetRemoteFileCreationDate(string url)
        {
            // Only WebException is caught here. Other exceptions, such as one for a null or
            // malformed url, propagate to the caller.
            try
            {
                // Create a new WebClient instance.
                WebClient webClient = new WebClient();
                // Set before OpenRead so the protocol setting applies to this request.
                NetworkUtilities.SetSecurityProtocol();

                // Open the specified URL; only the headers are read, so the response is closed at once
                // (left open, each call held one of the host's two connections).
                webClient.OpenRead(url).Close();

                // Get the HTTP header collection of the HTTP response.
                WebHeaderCollection header = webClient.ResponseHeaders;

                // Check if the header collection exists and contains the "Last-Modified" header.
                if (header != null && header["Last-Modified"] != null)
                {
                    // TryParse reads the GMT designator in the header and converts the value to
                    // local time.
                    DateTime lastModifiedDate;

                    // Try to parse "Last-Modified" header value as DateTime.
                    if (DateTime.TryParse(header["Last-Modified"], out lastModifiedDate))
                    {
                        // Return the parsed last-modified date.                        
                        return lastModifiedDate;
                    }
                }
            }
            catch (WebException ex)
            {
                // Log or display the exception message.
                Console.WriteLine("An error occurred while accessing the URL: " + ex.Message);
            }

            // If there's an exception or the header is missing, return null.
            return null;
        }

    }
}
