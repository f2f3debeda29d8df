/*
 * Before Main runs, the static constructor sets up logging and fatal-error handlers, configures
 * WinForms, and ends the process with code -1 if any runtime check fails. Main then builds the
 * main form, logs a version string and hands the form and its loading worker to the splash loader.
 */
using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Foxhunt.Core.Updater;

using log4net;
using GARMETIX.Spectrum.Foxhunt.Core.SplashScreen;
using GARMETIX.Spectrum.Foxhunt.Core;
using System.Threading;
using GARMETIX.Spectrum.Foxhunt.RequiredPackages;

namespace GARMETIX.Spectrum.Foxhunt.RT
{
    static class Program
    {
        static Program()
        {
            // Logging is configured first so the handlers below and later code can write to the
            // event log.
            GARMETIX.Spectrum.Logging.Logger.Setup(Paths.LoggingFilename);

            AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;

            Application.ThreadException += UIThreadException;
            // Routes UI-thread exceptions to UIThreadException instead of the default dialog; this
            // must be set before any window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if(!SelfExtractor.CheckForVCPP2010())
                Environment.Exit(-1);

            if (!SelfExtractor.CheckForVCPP2012v4())
                Environment.Exit(-1);

            if (!SelfExtractor.CheckForWebviewRuntime())
                Environment.Exit(-1);
        }

        private static ILog Logger = LogManager.GetLogger("Program");

        [STAThread]
        static void Main(string[] args)
        {
            var mainForm = new FoxhuntRTMain();

            // Major and Minor are always included.
            var version = CleanVersion.MakeClean(typeof(FoxhuntRTMain).Assembly.GetName().Version.Major.ToString()) + "." + CleanVersion.MakeClean(typeof(FoxhuntRTMain).Assembly.GetName().Version.Minor.ToString());
            // Build is added only when nonzero, so version 3.2.0 gives "3.2" and 3.2.5 gives
            // "3.2.5", before any change by MakeClean.
            if (typeof(FoxhuntRTMain).Assembly.GetName().Version.Build != 0)
            {
                version += "." + CleanVersion.MakeClean(typeof(FoxhuntRTMain).Assembly.GetName().Version.Build.ToString());
            }

            Logger.Warn("Version: RT" + version);

            // Show the application on screen.
            new SplashLoader(mainForm, version, "Remote Terminal", mainForm.Application_LoadingWorker).Run(args);
        }

        private static void UIThreadException(object sender, ThreadExceptionEventArgs t)
        {
            Logger.Fatal("UI Exception!", t.Exception);
        }

        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            Logger.Fatal("Non-UI Exception!", e);
        }
    }
}
