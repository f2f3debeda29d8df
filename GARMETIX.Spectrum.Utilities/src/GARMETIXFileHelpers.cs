using System;
using System.IO;
using System.Net;

namespace GARMETIX.Spectrum.Utilities;
/// <summary>
/// Helpers for temporary files and remote file checks.
/// </summary>
public static class GARMETIXFileHelpers
{
    /// <summary>
    /// Retrieves a unique temporary file path.
    /// </summary>
    /// <returns>The unique temporary file path.</returns>
    public static string GetUniqueTempFilePath()
    {
        string tempPath = Path.GetTempPath();
        // No file is created, so the path is not reserved; uniqueness rests on the random name
        // alone.
        string randomFileName = Path.GetRandomFileName();
        return Path.Combine(tempPath, randomFileName);
    }

    /// <summary>
    /// Checks if a web URL exists to ensure a file will be found on the GARMETIX PDFS server.
    /// </summary>
    /// <param name="url">The URL to check.</param>
    /// <returns><c>true</c> if the URL exists and returns a successful response (HTTP 200); otherwise, <c>false</c>.</returns>
    public static bool UrlExists(string url)
    {
        try
        {
            // Set first so an HTTPS URL can negotiate TLS 1.2; this rewrites the process-wide
            // setting on every call.
            NetworkUtilities.SetSecurityProtocol();
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "HEAD";
            request.AllowAutoRedirect = false; // We don't want redirects, only direct URLs.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                return response.StatusCode == HttpStatusCode.OK;
            }
        }
        catch (WebException ex)
        {
            // Only a 404 becomes false. Other HTTP errors and connection failures are written to
            // the console and rethrown, so callers must handle them.
            if (ex.Response is HttpWebResponse httpResponse)
            {
                if (httpResponse.StatusCode == HttpStatusCode.NotFound)
                {
                    return false; // URL doesn't exist (404 error)
                }
                else
                {
                    Console.WriteLine($"HTTP Status Code: {httpResponse.StatusCode}");
                }
            }
            else
            {
                Console.WriteLine($"WebException: {ex.Message}");
            }
            throw;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Exception: {ex.Message}");
            throw;
        }
    }

}
