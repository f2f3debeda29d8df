/*
 * These tests run UpdateChecker against a loopback HTTP server that answers a single request with
 * a zip of two change logs, and check the result it reports. FreePort asks the OS for an unused
 * port. ServeFeed builds the zip, starts a listener on that port and returns the feed URL. Check
 * creates a checker, lets a test attach extra handlers, starts the check, and blocks until
 * UpdateAvailable fires or 30 s pass. For the case that opens the update dialog, a timer clicks
 * the dialog's do-not-download button.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.Updater;
using Ionic.Zip;
using Xunit;

namespace GARMETIX.Spectrum.Tests.FoxhuntCore
{
    public class UpdaterTests
    {
        /// <summary>
        /// Binding to port 0 lets the OS choose a free port. The listener is stopped before
        /// returning so a server can bind the port, though another listener may take it in between.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Serves one request for FHSupport.zip, holding the two change logs, from a loopback HTTP server.
        private static string ServeFeed(int port)
        {
            var zip = new ZipFile();
            // The first log names the setup file on its first line, then lists versions newest
            // first: v3.5, then v3.4.
            zip.AddEntry("FoxhuntRTChangeLog.txt", "FoxhuntRT_Setup.exe\r\nv3.5\r\nreleased May 1, 2024\r\nFaster map\r\nv3.4\r\nreleased Jan 2, 2024\r\nFirst\r\n");
            // The second log holds only v2.7, which comes back through LatestVersionAvailable.
            zip.AddEntry("FoxhuntChangeLog.txt", "v2.7\r\nreleased May 1, 2024\r\nNode fix\r\n");
            var body = new System.IO.MemoryStream();
            zip.Save(body);

            // If Start fails because the port was taken, the method calls itself on a new free
            // port.
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try
            {
                server.Start();
            }
            catch (HttpListenerException)
            {
                // Another test took the port in the meantime.
                return ServeFeed(FreePort());
            }
            // BeginGetContext is called once, so only the first request is answered.
            server.BeginGetContext(ar =>
            {
                HttpListenerContext c = server.EndGetContext(ar);
                // A set length keeps the reply unchunked.
                c.Response.ContentLength64 = body.Length;
                c.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
                c.Response.Close();
            }, null);
            return "http://127.0.0.1:" + port + "/FHSupport.zip";
        }

        private static UpdateEventArgs Check(string url, Version current, Action<UpdateChecker> attach = null)
        {
            var checker = new UpdateChecker("Remote Terminal");
            UpdateEventArgs result = null;
            // The event may be raised on another thread, so the result is handed back through a
            // wait handle.
            var done = new ManualResetEventSlim();
            checker.UpdateAvailable += e => { result = e; done.Set(); };
            // Handlers are attached before the check starts so no event is missed.
            attach?.Invoke(checker);
            checker.CheckForNewVersion(SpectrumApplication.FoxhuntRT, current, url, true, true);
            // The 30 s limit makes a check that never reports fail instead of hanging the run.
            Assert.True(done.Wait(30000));
            return result;
        }

        [Fact]
        public void UpdateChecker_NewerVersionAsksTheUserAndReportsTheChoice()
        {
            UpdateEventArgs latest = null;
            // Answers the update dialog once it is up, as a user would.
            var clicker = new System.Threading.Timer(_ =>
            {
                Form dialog = Application.OpenForms.OfType<UpdateAvailableVPN>().FirstOrDefault();
                if (dialog != null)
                    dialog.BeginInvoke((Action)(() => ((Button)dialog.Controls.Find("buttonDoNotDownload", true)[0]).PerformClick()));
            }, null, 500, 500);

            // The current version 3.4 is older than the feed's 3.5, so the checker offers the
            // update and the timer declines it.
            UpdateEventArgs e = Check(ServeFeed(FreePort()), new Version(3, 4, 0), c => c.LatestVersionAvailable += l => latest = l);
            clicker.Dispose();

            Assert.Equal(UpdateStatusType.DoNotDownload, e.Result);
            Assert.True(e.AutoInstallFutureUpdates);
            // The download path is built from the setup file name at the head of the first change
            // log.
            Assert.Equal(UpdateLocations.BuildExeFilePath("FoxhuntRT_Setup.exe"), UpdateLocations.TeamsUpdateDownloadPath);
            Assert.Equal(UpdateStatusType.Completed, latest.Result);
            Assert.Equal(new Version(2, 7), new Version(latest.Version));
        }

        [Fact]
        public void UpdateChecker_ReportsUpToDateAndCouldNotConnect()
        {
            // A current version equal to the feed's newest, 3.5, is reported as up to date.
            Assert.Equal(UpdateStatusType.UpToDateNotify, Check(ServeFeed(FreePort()), new Version(3, 5, 0)).Result);
            // A fresh free port has nothing listening on it, so the request fails and the result
            // is CouldNotConnectNotify.
            Assert.Equal(UpdateStatusType.CouldNotConnectNotify, Check("http://127.0.0.1:" + FreePort() + "/FHSupport.zip", new Version(3, 4, 0)).Result);
        }
    }
}
