using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.Foxhunt.Core.Updater;
using GARMETIX.Spectrum.Foxhunt.RT;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Foxhunt.RT.Forms;
using Ionic.Zip;
using Xunit;

namespace GARMETIX.Spectrum.Tests.Menus
{
    /// <summary>
    /// Menu jobs of the main window, clicked through its own menu handlers; the windows they open are
    /// answered as a user would. (Marker export and import: DFTools DirectionFinderTests.)
    /// </summary>
    [Collection("FoxhuntRT windows")]
    public class MenuTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private static object Field(object target, string name, Type declaring = null)
        {
            return (declaring ?? target.GetType()).GetField(name, Private).GetValue(target);
        }

        private static void Click(FoxhuntRTMain main, string handler)
        {
            typeof(FoxhuntRTMain).GetMethod(handler, Private).Invoke(main, new object[] { null, EventArgs.Empty });
        }

        private static FoxhuntRTMain StartMain()
        {
            FoxhuntRTMain main = new FoxhuntRTMain();
            main.Application_LoadingWorker(p => { }, s => { });
            return main;
        }

        /// <summary>
        /// Waits for a window that matches, answers it on its own thread and returns it.
        /// </summary>
        private static Form Answer(Func<Form, bool> match, Action<Form> answer)
        {
            for (int i = 0; i < 300; i++)
            {
                Form form = null;
                try { form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f)); }
                catch (InvalidOperationException) { } // the list changed while it was read
                if (form != null)
                {
                    form.BeginInvoke((Action)(() => answer(form)));
                    return form;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// The next file dialog (Mono's own) gets the path typed in and Save pressed.
        /// </summary>
        private static void AnswerFileDialog(string path)
        {
            new Thread(() => Answer(f => f.GetType().Name == "DialogForm", f =>
            {
                object dialog = Field(f, "owner");
                ((ComboBox)Field(dialog, "fileNameComboBox", typeof(FileDialog))).Text = path;
                ((Button)Field(dialog, "openSaveButton", typeof(FileDialog))).PerformClick();
            })).Start();
        }

        private static byte[] Feed(string rtVersion)
        {
            ZipFile zip = new ZipFile();
            zip.AddEntry(UpdateLocations.FoxhuntRTChangelog, "FoxhuntRT_Setup.exe\r\n" + rtVersion + "\r\nreleased May 1, 2024\r\nFaster map\r\n");
            zip.AddEntry(UpdateLocations.FoxhuntChangelog, "v2.7\r\nreleased May 1, 2024\r\nNode fix\r\n");
            MemoryStream body = new MemoryStream();
            zip.Save(body);
            return body.ToArray();
        }

        /// <summary>
        /// Updates > Check For Updates against a loopback feed: a newer version opens the update
        /// dialog (and the feed's node version becomes the latest), the same version reports up to
        /// date, a stopped server that it cannot connect.
        /// </summary>
        [Fact]
        public void CheckForUpdatesOpensTheDialogOrReportsUpToDateOrCannotConnect()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string feed = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            // As the App.config key UpdateFeedUrl would set it.
            typeof(UpdateLocations).GetField("FHSupportPath").SetValue(null, feed + "FHSupport.zip");
            byte[] body = null;
            HttpListener server = new HttpListener();
            server.Prefixes.Add(feed);
            server.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = server.GetContext();
                        c.Response.ContentLength64 = body.Length;
                        c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { } // stopped
            }) { IsBackground = true }.Start();

            Version own = typeof(FoxhuntRTMain).Assembly.GetName().Version;
            using (FoxhuntRTMain main = StartMain())
            {
                ((DirectionFinderMap)Field(main, "ControlMap")).InternetDetected = true;
                // Mono's WinForms context posts to one control, made by the first thread that used it
                // (here another test's): without a context, the check reports on a pool thread.
                SynchronizationContext.SetSynchronizationContext(null);
                Func<string> check = () =>
                {
                    Click(main, "Menu_Updates_Check_Click");
                    Form shown = Answer(f => f is UpdateAvailableVPN || f.Text == "Foxhunt Remote Terminal Updater", f =>
                    {
                        if (f is UpdateAvailableVPN)
                            ((Button)f.Controls.Find("buttonRemindMeLater", true)[0]).PerformClick();
                        else
                            f.Close();
                    });
                    for (int i = 0; i < 300 && (bool)Field(main, "Update_Checking"); i++)
                        Thread.Sleep(100);
                    return shown is UpdateAvailableVPN ? "update dialog" : (string)Field(shown, "msgbox_text");
                };

                body = Feed("v" + (own.Major + 1) + ".0");
                Assert.Equal("update dialog", check());
                Assert.Equal(new Version(2, 7), Field(main, "Update_LatestVersionFoxhunt"));
                body = Feed("v" + own.Major + "." + own.Minor);
                Assert.Equal("Foxhunt Remote Terminal is up to date.", check());
                server.Stop();
                Assert.Equal("Foxhunt Remote Terminal was unable to reach the update server.", check());
            }
        }

        /// <summary>
        /// Help > Save Error Logs: the zip saved where the user chose holds the program's log file.
        /// </summary>
        [Fact]
        public void SaveErrorLogsZipsTheProgramsLogFile()
        {
            // As the program's start sets up its log.
            GARMETIX.Spectrum.Logging.Logger.Setup(Paths.LoggingFilename);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            using (FoxhuntRTMain main = StartMain())
            {
                AnswerFileDialog(file);
                Click(main, "Menu_Help_SaveErrorLogs_Click");
                Form done = Application.OpenForms.OfType<MessageBoxCustom>().Single();
                Assert.Equal("Log Files Saved", done.Text);
                done.Close();
            }
            using (ZipFile zip = ZipFile.Read(file))
                Assert.Contains(Path.GetFileName(Paths.LoggingFilename), zip.EntryFileNames);
            File.Delete(file);
        }
    }
}
