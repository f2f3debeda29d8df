/*
 * Configures the shared log4net repository. Setup attaches one appender for each non-null target
 * (a rolling file, a LogViewer, a DataGridView or a RichTextBox), all at Warn threshold. It then
 * opens the root to every level and marks the repository configured. The shorter overloads forward
 * to the four-argument form, passing null for the targets they omit. Each helper builds a layout
 * and, for the on-screen targets, four per-level colour styles, added before ActivateOptions so
 * the appender's level mapping includes them.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using log4net.Core;

namespace GARMETIX.Spectrum.Logging
{
    public class Logger
    {
        /// <summary>
        /// This is the shared threshold for every appender built here: events below Warn never
        /// reach them, while the root level stays at All.
        /// </summary>
        private static Level ReportLevel = Level.Warn;

        /// <summary>
        /// Every call adds new appender instances to the root, and nothing here removes earlier
        /// ones. Calling Setup twice therefore sends each event to two appenders of the same kind.
        /// </summary>
        public static void Setup(string logPath, LogViewer lv, DataGridView dgv, RichTextBox rtb)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();

            if (logPath != null) 
                SetupRollingFileAppender(hierarchy, logPath);

            if (lv != null)
                SetupLogViewerAppender(hierarchy, lv);

            if (dgv != null)
                SetupDataGridViewAppender(hierarchy, dgv);

            if (rtb != null)
                SetupRichTextBoxAppender(hierarchy, rtb);

            // Root level All leaves filtering to each appender's threshold. Setting Configured
            // records that the repository was set up in code rather than from a configuration
            // file.
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
        }
        public static void Setup(string logPath)
        {
            Setup(logPath, null, null, null);
        }
        public static void Setup(string logPath, LogViewer lv)
        {
            Setup(logPath, lv, null, null);
        }
        public static void Setup(string logPath, DataGridView dgv)
        {
            Setup(logPath, null, dgv, null);
        }
        public static void Setup(string logPath, RichTextBox rtb)
        {
            Setup(logPath, null, null, rtb);
        }

        private static void SetupDataGridViewAppender(Hierarchy hierarchy, DataGridView dgv)
        {
            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%date [%thread] %-5level %logger - %message%newline";
            patternLayout.ActivateOptions();

            // Constructing the appender binds the grid and reshapes its columns at once, before
            // any event is logged.
            DataGridViewAppender a = new DataGridViewAppender(dgv);
            a.Threshold = ReportLevel;
            a.Layout = patternLayout;
            LevelTextStyle standardLevelColor1 = new LevelTextStyle();
            standardLevelColor1.Level = Level.Info;
            standardLevelColor1.TextColor = Color.Yellow;
            a.AddMapping(standardLevelColor1);
            LevelTextStyle standardLevelColor2 = new LevelTextStyle();
            standardLevelColor2.Level = Level.Debug;
            standardLevelColor2.TextColor = Color.LightBlue;
            a.AddMapping(standardLevelColor2);
            LevelTextStyle standardLevelColor3 = new LevelTextStyle();
            standardLevelColor3.Level = Level.Warn;
            standardLevelColor3.TextColor = Color.Chartreuse;
            a.AddMapping(standardLevelColor3);
            LevelTextStyle standardLevelColor4 = new LevelTextStyle();
            standardLevelColor4.Level = Level.Error;
            standardLevelColor4.TextColor = Color.Crimson;
            // Error is the only style here given a background. The others leave BackColor at the
            // default empty Color, which the grid treats as inherited.
            standardLevelColor4.BackColor = Color.Cornsilk;
            a.AddMapping(standardLevelColor4);
            // ActivateOptions comes after the last AddMapping because the level mapping is built
            // at activation, so styles added later would not be looked up.
            a.ActivateOptions();

            hierarchy.Root.AddAppender(a);
        }

        private static void SetupLogViewerAppender(Hierarchy hierarchy, LogViewer lv)
        {
            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%date [%thread] %-5level %logger - %message%newline";
            patternLayout.ActivateOptions();

            LogViewerAppender appender = new LogViewerAppender(lv);
            appender.Threshold = ReportLevel;
            appender.Layout = patternLayout;
            appender.Name = "";
            LevelTextStyle standardLevelColor1 = new LevelTextStyle();
            standardLevelColor1.Level = Level.Debug;
            standardLevelColor1.BackColor = Color.LightBlue;
            standardLevelColor1.TextColor = Color.Black;
            appender.AddMapping(standardLevelColor1);
            LevelTextStyle standardLevelColor2 = new LevelTextStyle();
            standardLevelColor2.Level = Level.Info;
            standardLevelColor2.BackColor = Color.White;
            standardLevelColor2.TextColor = Color.Black;
            appender.AddMapping(standardLevelColor2);
            LevelTextStyle standardLevelColor3 = new LevelTextStyle();
            standardLevelColor3.Level = Level.Warn;
            standardLevelColor3.BackColor = Color.Yellow;
            standardLevelColor3.TextColor = Color.Black;
            appender.AddMapping(standardLevelColor3);
            LevelTextStyle standardLevelColor4 = new LevelTextStyle();
            standardLevelColor4.Level = Level.Error;
            standardLevelColor4.BackColor = Color.FromArgb(255, 136, 136);
            standardLevelColor4.TextColor = Color.Black;
            appender.AddMapping(standardLevelColor4);
            appender.ActivateOptions();

            hierarchy.Root.AddAppender(appender);
            ((log4net.Repository.Hierarchy.Logger)LogManager.GetLogger("").Logger).AddAppender(appender);
        }

        private static void SetupRichTextBoxAppender(Hierarchy hierarchy, RichTextBox rtb)
        {

            RichTextBoxAppender appender = new RichTextBoxAppender(rtb);
            appender.Threshold = ReportLevel;
            // The PatternLayout constructor that takes a pattern activates the layout itself, so
            // no separate ActivateOptions call is needed. Timestamps show month-day-year with
            // milliseconds.
            appender.Layout = new PatternLayout("%date{MM-dd-yyyy HH:mm:ss.fff} (%-5level) %message %n");
            LevelTextStyle standardLevelColor1 = new LevelTextStyle();
            standardLevelColor1.Level = Level.Info;
            standardLevelColor1.TextColor = Color.Yellow;
            appender.AddMapping(standardLevelColor1);
            LevelTextStyle standardLevelColor2 = new LevelTextStyle();
            standardLevelColor2.Level = Level.Debug;
            standardLevelColor2.TextColor = Color.LightBlue;
            appender.AddMapping(standardLevelColor2);
            LevelTextStyle standardLevelColor3 = new LevelTextStyle();
            standardLevelColor3.Level = Level.Warn;
            standardLevelColor3.TextColor = Color.Chartreuse;
            appender.AddMapping(standardLevelColor3);
            LevelTextStyle standardLevelColor4 = new LevelTextStyle();
            standardLevelColor4.Level = Level.Error;
            standardLevelColor4.TextColor = Color.Crimson;
            standardLevelColor4.BackColor = Color.Cornsilk;
            appender.AddMapping(standardLevelColor4);
            appender.ActivateOptions();
            hierarchy.Root.AddAppender(appender);
        }

        private static void SetupRollingFileAppender(Hierarchy hierarchy, string logPath)
        {
            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%date [%thread] %-5level %logger - %message%newline";
            patternLayout.ActivateOptions();

            RollingFileAppender roller = new RollingFileAppender();
            // The file at logPath is overwritten when the appender starts rather than appended to.
            roller.AppendToFile = false;
            roller.File = logPath;
            roller.Layout = patternLayout;
            // The file rolls by size. Once it reaches 50MB it is renamed to a numbered backup and
            // a new file starts under the same name (StaticLogFileName). At most 20 backups are
            // kept, so about 1000MB plus the live file.
            roller.MaxSizeRollBackups = 20;
            roller.MaximumFileSize = "50MB";
            roller.RollingStyle = RollingFileAppender.RollingMode.Size;
            roller.StaticLogFileName = true;
            roller.Threshold = ReportLevel;
            roller.Name = "Main";
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);


            // Turning off additivity keeps events logged through "Main" out of the root's other
            // appenders (grid, viewer, text box), so they reach only this file.
            log4net.Repository.Hierarchy.Logger l1 = (log4net.Repository.Hierarchy.Logger)LogManager.GetLogger("Main").Logger;
            l1.Additivity = false;
            l1.AddAppender(roller);
        }
    }
}
