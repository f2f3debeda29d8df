/*
 * Writes connection entries to a size-rolled file. Setup, given a path, builds one rolling file
 * appender whose filters pass only events from loggers named starting with "IP", and attaches it
 * to both the root and the "IP" logger. With a null path nothing is attached, but the root still
 * opens to every level and the repository is marked configured.
 */
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using log4net.Filter;
using log4net.Core;

namespace GARMETIX.Spectrum.Logging
{
    public class ConnectionLogger
    {
        /// <summary>
        /// Info and above reach the file. Debug events are dropped by the appender's threshold,
        /// even though the root level passes everything.
        /// </summary>
        private static Level ReportLevel = Level.Info;

        public static void Setup(string logPath)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            if (logPath != null)
            {
                SetupRollingFileAppender(hierarchy, logPath);
            }

            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
        }

        private static void SetupRollingFileAppender(Hierarchy hierarchy, string logPath)
        {
            PatternLayout patternLayout1 = new PatternLayout();
            patternLayout1.ConversionPattern = "%date %message%newline";
            patternLayout1.ActivateOptions();

            LoggerMatchFilter loggerMatchFilter1 = new LoggerMatchFilter();
            loggerMatchFilter1.LoggerToMatch = "IP";
            loggerMatchFilter1.AcceptOnMatch = true;

            DenyAllFilter denyAllFilter1 = new DenyAllFilter();

            RollingFileAppender roller1 = new RollingFileAppender();
            roller1.AppendToFile = false;
            roller1.File = logPath;
            roller1.Layout = patternLayout1;
            roller1.MaxSizeRollBackups = 20;
            roller1.MaximumFileSize = "5MB";
            roller1.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller1.StaticLogFileName = true;
            roller1.Threshold = ReportLevel;
            roller1.Name = "IP";
            roller1.ActivateOptions();

            // Filter order matters. The match filter accepts "IP" events first, then DenyAllFilter
            // rejects everything else that reaches this appender through the root.
            roller1.AddFilter(loggerMatchFilter1);
            roller1.AddFilter(denyAllFilter1);

            hierarchy.Root.AddAppender(roller1);

            log4net.Repository.Hierarchy.Logger l1 = (log4net.Repository.Hierarchy.Logger)LogManager.GetLogger("IP").Logger;
            // With additivity off, "IP" events skip the root's appenders, such as those
            // Logger.Setup adds, and land only in this file.
            l1.Additivity = false;
            l1.AddAppender(roller1);
        }
    }
}
