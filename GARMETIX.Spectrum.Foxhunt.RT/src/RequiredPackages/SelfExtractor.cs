using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GARMETIX.Spectrum.Foxhunt.RequiredPackages
{
    /// <summary>
    /// Checks, before any window opens, that the Windows runtimes the program's native parts need are
    /// installed. Each check returns false (and tells the user) when its runtime is missing. Off
    /// Windows these runtimes do not exist and nothing loads them, so the checks report them present.
    /// </summary>
    public static class SelfExtractor
    {
        private const string WebView2ClientKey = @"Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";

        /// <summary>
        /// Microsoft Visual C++ 2010 runtime (x86).
        /// </summary>
        public static bool CheckForVCPP2010()
        {
            return Report("Microsoft Visual C++ 2010 Redistributable (x86)",
                IsSet(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio\10.0\VC\VCRedist\x86", "Installed"));
        }

        /// <summary>
        /// Microsoft Visual C++ 2012 runtime (x86, version 11.0).
        /// </summary>
        public static bool CheckForVCPP2012v4()
        {
            return Report("Microsoft Visual C++ 2012 Redistributable (x86)",
                IsSet(RegistryHive.LocalMachine, @"SOFTWARE\Microsoft\VisualStudio\11.0\VC\Runtimes\x86", "Installed"));
        }

        /// <summary>
        /// Microsoft Edge WebView2 runtime, installed per machine or per user.
        /// </summary>
        public static bool CheckForWebviewRuntime()
        {
            return Report("Microsoft Edge WebView2 Runtime",
                IsSet(RegistryHive.LocalMachine, @"SOFTWARE\" + WebView2ClientKey, "pv")
                || IsSet(RegistryHive.CurrentUser, @"Software\" + WebView2ClientKey, "pv"));
        }

        /// <summary>
        /// "Installed" is the DWORD 1; WebView2's "pv" is its version, "0.0.0.0" once removed.
        /// </summary>
        private static bool IsSet(RegistryHive hive, string keyPath, string valueName)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return true;

            using (RegistryKey root = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32))
            using (RegistryKey key = root.OpenSubKey(keyPath))
            {
                string value = key?.GetValue(valueName)?.ToString();
                return !string.IsNullOrEmpty(value) && value != "0" && value != "0.0.0.0";
            }
        }

        private static bool Report(string runtime, bool installed)
        {
            if (!installed)
                MessageBox.Show(runtime + " is required but not installed. Please install it and start the program again.",
                    "Foxhunt Remote Terminal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return installed;
        }
    }
}
