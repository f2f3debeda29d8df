/*
 * Tests a set of small utilities: helper console programs that wait for a process id and then
 * delete a file or start a program, the logger setup's level filter, power and field-strength unit
 * conversions, the download-and-unzip routine, and an effective radiated power calculation. The
 * helper programs run in this process through reflection. Tests that write files use a fresh
 * folder from TempDir. The download test runs a local HTTP server and holds back one response
 * until a later download has started.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GARMETIX.Spectrum.Utilities;
using Ionic.Zip;
using Xunit;

namespace GARMETIX.Spectrum.Tests.Leaves
{
    public class LeavesTests
    {
        // Runs a console helper's Main in this process, so the process it waits for is our own child
        // and is reaped here (under Mono a killed process nobody reaps stays a zombie).
        private static void RunMain(string typeName, params string[] args)
        {
            // The name is assembly-qualified, so the helper's assembly must be loadable from here;
            // passing true makes a missing type throw instead of returning null.
            Type program = Type.GetType(typeName, true);
            // The flags find Main whether it is public or not, and the single-element array hands
            // args to Main as its one string[] parameter.
            program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(null, new object[] { args });
        }

        private static string TempDir()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call makes a new, unique
            // folder.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void AppDeleter_DeletesTheFileOnceTheProcessHasEnded()
        {
            string file = Path.Combine(TempDir(), "app.exe");
            File.WriteAllText(file, "x");
            // `sleep 1` gives a real process that ends about a second later; its id is what the
            // helper waits on.
            using (Process app = Process.Start("sleep", "1"))
            {
                RunMain("GARMETIX.Spectrum.AppDeleter.Program, GARMETIX.Spectrum.AppDeleter", app.Id.ToString(), file);
                // If Main had returned before the process ended, HasExited would still be false
                // here.
                Assert.True(app.HasExited);
            }
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void AppRestarter_StartsTheProgramOnceTheProcessHasEnded()
        {
            string marker = Path.Combine(TempDir(), "restarted");
            using (Process app = Process.Start("sleep", "1"))
            {
                RunMain("GARMETIX.Spectrum.AppRestarter.Program, GARMETIX.Spectrum.AppRestarter", app.Id.ToString(), "/usr/bin/touch", marker);
                Assert.True(app.HasExited);
            }
            // touch runs as its own process, and Main need not wait for it, so this polls up to 50
            // × 100 ms (about 5 s) for the marker.
            for (int i = 0; i < 50 && !File.Exists(marker); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(marker));
        }

        [Fact]
        public void LoggerSetup_WritesWarningsButNotInfoToTheLogFile()
        {
            string logFile = Path.Combine(TempDir(), "main.log");
            GARMETIX.Spectrum.Logging.Logger.Setup(logFile);
            log4net.ILog log = log4net.LogManager.GetLogger("LeavesTests");
            log.Info("an info line");
            log.Warn("a warning line");

            string text;
            // FileShare.ReadWrite lets this read open the log while another handle may still hold
            // it open for writing.
            using (var reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                text = reader.ReadToEnd();
            Assert.Contains("a warning line", text);
            Assert.DoesNotContain("an info line", text);
        }

        [Fact]
        public void PowerConversions_dBmAnddBuVAt50OhmsAreInverse()
        {
            // The analyser drivers convert their readings with the enum overloads: 0 dBm across
            // 50 ohms is 106.99 dBµV, and back.
            double dBuV = Conversions.ConvertPower.FromdBmTo(Conversions.PowerUnits.dBuV, 0.0);
            Assert.Equal(106.99, dBuV, 2);
            Assert.Equal(0.0, Conversions.ConvertPower.ToDecibelMeters(Conversions.PowerUnits.dBuV, dBuV), 6);
            // 0 dBm is 1 mW, and √(0.001 × 50) = 0.2236 V; 20·log10(0.2236 × 10⁶ µV) = 106.99
            // dBµV, which is the value checked above.
            Assert.Equal(0.2236, Conversions.ConvertPower.FromdBmTo("Volts", 0.0), 4);
        }

        [Fact]
        public void FieldStrength_MagneticUnitsAreTheElectricFieldOverTheFreeSpaceImpedance()
        {
            // 120 dBµV/m is 1 V/m, so H is 1 / 120π A/m, 51.53 dB below 1 A/m.
            Assert.Equal(0.0026526, Conversions.ConvertFieldStrength.FromdBuV_mTo("A/m", 120.0), 7);
            // 1 / (120π) = 0.0026526 A/m, and 20·log10(0.0026526) = −51.53 dB.
            Assert.Equal(-51.53, Conversions.ConvertFieldStrength.FromdBuV_mTo("dBA/m", 120.0), 2);
            Assert.Equal(1.0, Conversions.ConvertFieldStrength.FromdBuV_mTo("V/m", 120.0), 6);
        }

        private static byte[] Zip(string entry)
        {
            ZipFile zip = new ZipFile();
            // The entry's content is its own name, so the unzipped file holds text that identifies
            // which download it came from.
            zip.AddEntry(entry, entry);
            MemoryStream body = new MemoryStream();
            zip.Save(body);
            return body.ToArray();
        }

        /// <summary>
        /// The first of two downloads ends after the second has started, and still lands in its own
        /// folder; a download that fails leaves WasUpdated false.
        /// </summary>
        [Fact]
        public void FileDownloadAndUnzip_EachDownloadLandsInItsOwnFolderAndAFailedOneIsNotUpdated()
        {
            // Binding to port 0 makes the system pick a free port; the listener stops again so
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            ManualResetEvent secondStarted = new ManualResetEvent(false);
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request arrives. After server.Stop it throws,
                        // and the catch below ends the thread.
                        HttpListenerContext c = server.GetContext();
                        // Each request runs on a pool thread, so a held a.zip GET does not stop
                        // b.zip from being served.
                        ThreadPool.QueueUserWorkItem(_ =>
                        {
                            string name = c.Request.Url.AbsolutePath.Trim('/');
                            // DownloadFiles for a.zip must return before this GET is answered;
                            // otherwise the test would never reach secondStarted.Set.
                            if (c.Request.HttpMethod == "GET" && name == "a.zip")
                                secondStarted.WaitOne();
                            // HEAD requests and bad.zip get an empty body; others get a zip whose
                            // entry swaps .zip for .txt, e.g. a.zip → a.txt.
                            byte[] body = c.Request.HttpMethod == "HEAD" || name == "bad.zip" ? new byte[0] : Zip(name.Replace(".zip", ".txt"));
                            // Only a GET of bad.zip fails with 500; its HEAD still answers 200.
                            c.Response.StatusCode = c.Request.HttpMethod == "GET" && name == "bad.zip" ? 500 : 200;
                            c.Response.OutputStream.Write(body, 0, body.Length);
                            c.Response.Close();
                        });
                    }
                }
                catch (Exception) { } // stopped
            }) { IsBackground = true }.Start();
            string a = TempDir(), b = TempDir();
            try
            {
                FileDownloadAndUnzip.DownloadFiles(url + "a.zip", a);
                FileDownloadAndUnzip.DownloadFiles(url + "b.zip", b);
                secondStarted.Set();
                // Polls up to 100 × 100 ms for both files to appear.
                for (int i = 0; i < 100 && !(File.Exists(Path.Combine(a, "a.txt")) && File.Exists(Path.Combine(b, "b.txt"))); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(Path.Combine(a, "a.txt")));
                // a.txt finishes last, so this shows it was not written into the folder of the
                // download that started after it.
                Assert.False(File.Exists(Path.Combine(b, "a.txt")));
                Assert.True(FileDownloadAndUnzip.WasUpdated);

                FileDownloadAndUnzip.DownloadFiles(url + "bad.zip", TempDir());
                // A failed download leaves no file to poll for, so this waits a fixed second.
                Thread.Sleep(1000);
                Assert.False(FileDownloadAndUnzip.WasUpdated);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void EffectiveRadiatedPower_AverageAmAddsTheSidebandsAndPeakTakesThePowerAsGiven()
        {
            // "AM, 100%": the average power is 1 + 1/2 times the carrier's, 1.76 dB more.
            Assert.Equal(31.76, Calculations.EffectiveRadiatedPower.Calculate(Calculations.EffectiveRadiatedPower.RadiatedPowerTypes.EIRP, false, "AM, 100%", 30.0, 1.0, 0.0, 0.0), 2);
            // Here the second argument is true, so the 30 dB power is returned unchanged; above it
            // is false, so 10·log10(1.5) = 1.76 dB is added.
            Assert.Equal(30.0, Calculations.EffectiveRadiatedPower.Calculate(Calculations.EffectiveRadiatedPower.RadiatedPowerTypes.EIRP, true, "AM, 100%", 30.0, 1.0, 0.0, 0.0), 6);
        }
    }
}
