/*
 * A log4net appender that keeps the most recent logging events in a bounded list and shows them in
 * a grid on a LogViewer control. Append only adds to the list under a lock and sets a flag. A
 * Windows Forms timer, started the first time the grid becomes visible, pushes pending changes to
 * the grid once per second, recolors rows by level and either follows the newest row or restores
 * the previous scroll position. List change notifications stay off except during these explicit
 * resets and the Clear button, so adding an event never redraws the grid by itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Logging {
    public class LogViewerAppender : log4net.Appender.AppenderSkeleton {

        private LogViewer LogViewer;
        /// <summary>
        /// Set by Append and cleared by UpdateTimer_Tick, both under the lock on LoggingEvents, so
        /// each tick refreshes the grid at most once however many events arrived.
        /// </summary>
        private bool NeedsUpdate = false;
        /// <summary>
        /// Append trims only when Count exceeds this value before adding, so the list settles at
        /// 1001 events: at 1000 it grows to 1001, and at 1001 it drops one and adds one.
        /// </summary>
        private readonly int MaxRecordsLength = 1000;
        /// <summary>
        /// Ensures the binding and column setup in LogDGV_VisibleChanged runs only on the first
        /// visibility change.
        /// </summary>
        private bool InitialView = true;
        /// <summary>
        /// Lookup works from the entries present at the last ActivateOptions, so AddMapping calls
        /// must come before ActivateOptions to affect row colors.
        /// </summary>
        private log4net.Util.LevelMapping LevelMapping = new log4net.Util.LevelMapping();
        private BindingList<log4net.Core.LoggingEvent> LoggingEvents = new BindingList<log4net.Core.LoggingEvent>();
        /// <summary>
        /// A Windows Forms timer, so its Tick handler runs on the UI thread and can touch the grid
        /// directly.
        /// </summary>
        private Timer UpdateTimer = new Timer();
        private delegate void UpdateControlDelegate(log4net.Core.LoggingEvent loggingEvent);

        /// <summary>
        /// Only subscribes to control events here; the grid is bound to the list later, when it
        /// first becomes visible.
        /// </summary>
        public LogViewerAppender(LogViewer myLogViewer) {
            this.LogViewer = myLogViewer;
            this.LogViewer.LogDGV.VisibleChanged += new EventHandler(LogDGV_VisibleChanged);
            this.LogViewer.ClearBtn.Click += new EventHandler(ClearBtn_Click);
            this.LogViewer.LogDGV.SelectionChanged += new EventHandler(LogDGV_SelectionChanged);
        }
        /// <summary>
        /// log4net expects a layout to be configured for this appender.
        /// </summary>
        protected override bool RequiresLayout {
            get { return true; }
        }
        public override void ActivateOptions() {
            base.ActivateOptions();
            this.LevelMapping.ActivateOptions();
        }
        public void AddMapping(LevelTextStyle mapping) {
            this.LevelMapping.Add(mapping);
        }
        /// <summary>
        /// Holds the lock while trimming and adding so the timer never reads the list halfway
        /// through a change.
        /// </summary>
        protected override void Append(log4net.Core.LoggingEvent LoggingEvent) {
            lock (LoggingEvents) {
                if (LoggingEvents.Count > MaxRecordsLength) {
                    LoggingEvents.RemoveAt(0);
                }
                LoggingEvents.Add(LoggingEvent);
                NeedsUpdate = true;
            }
        }
        /// <summary>
        /// Turns notifications on just long enough for ResetBindings to empty the grid, then off
        /// again so later appends stay silent.
        /// </summary>
        private void ClearBtn_Click(object sender, EventArgs e) {
            lock (LoggingEvents) {
                LoggingEvents.Clear();
                LoggingEvents.RaiseListChangedEvents = true;
                LoggingEvents.ResetBindings();
                LoggingEvents.RaiseListChangedEvents = false;
            }
        }
        /// <summary>
        /// A level with no LevelTextStyle mapping leaves the row's colors as they are, and an index
        /// outside the grid's rows is ignored.
        /// </summary>
        private void ColorRow(int rowIndex, log4net.Core.Level level) {
            var styling = this.LevelMapping.Lookup(level) as LevelTextStyle;
            if (styling != null) {
                if (rowIndex >= 0 && rowIndex < this.LogViewer.LogDGV.Rows.Count) {
                    this.LogViewer.LogDGV.Rows[rowIndex].DefaultCellStyle.BackColor = styling.BackColor;
                    this.LogViewer.LogDGV.Rows[rowIndex].DefaultCellStyle.ForeColor = styling.TextColor;
                }
            }
        }
        /// <summary>
        /// Uses the grid row index directly as a list index, which relies on the grid rows matching
        /// the list order. ScrollToRow(index + 1) puts the selected row at the bottom of the
        /// visible area: with index 50 and 20 rows shown, the first displayed row becomes 31.
        /// </summary>
        private void LogDGV_SelectionChanged(object sender, EventArgs e) {
            if (this.LogViewer.IsHandleCreated) {
                int index = this.LogViewer.LogDGV.Rows.GetFirstRow(DataGridViewElementStates.Selected);
                if (index == -1) {
                    this.LogViewer.SplitContainer.Panel2Collapsed = true;
                } else {
                    // The detail pane opens only for events that carry an exception and shows its
                    // text.
                    if (LoggingEvents[index].ExceptionObject == null) {
                        this.LogViewer.SplitContainer.Panel2Collapsed = true;
                    } else {
                        this.LogViewer.SplitContainer.Panel2Collapsed = false;
                        ScrollToRow(index + 1);
                        this.LogViewer.DetailRTB.Text = LoggingEvents[index].ExceptionObject.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Notifications are turned off before binding, and the grid builds its columns from
        /// LoggingEvent's public properties. Some are hidden and the rest are ordered and sized,
        /// and then the refresh timer starts.
        /// </summary>
        private void LogDGV_VisibleChanged(object sender, EventArgs e) {
            if (InitialView) {
                InitialView = false;
                LoggingEvents.RaiseListChangedEvents = false;
                BindingSource BindingSource = new BindingSource() { DataSource = LoggingEvents };
                this.LogViewer.LogDGV.DataSource = BindingSource;

                this.LogViewer.LogDGV.Columns["LocationInformation"].Visible = false;
                this.LogViewer.LogDGV.Columns["MessageObject"].Visible = false;
                this.LogViewer.LogDGV.Columns["Repository"].Visible = false;
                this.LogViewer.LogDGV.Columns["ThreadName"].Visible = false;
                this.LogViewer.LogDGV.Columns["UserName"].Visible = false;
                this.LogViewer.LogDGV.Columns["Identity"].Visible = false;
                this.LogViewer.LogDGV.Columns["Domain"].Visible = false;
                this.LogViewer.LogDGV.Columns["Properties"].Visible = false;
                this.LogViewer.LogDGV.Columns["Fix"].Visible = false;
                this.LogViewer.LogDGV.Columns["ExceptionObject"].Visible = false;

                this.LogViewer.LogDGV.Columns["TimeStamp"].DisplayIndex = 0;
                this.LogViewer.LogDGV.Columns["TimeStamp"].MinimumWidth = 110;
                this.LogViewer.LogDGV.Columns["TimeStamp"].Width = 110;
                this.LogViewer.LogDGV.Columns["TimeStamp"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.LogViewer.LogDGV.Columns["TimeStamp"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                this.LogViewer.LogDGV.Columns["Level"].DisplayIndex = 1;
                this.LogViewer.LogDGV.Columns["Level"].MinimumWidth = 50;
                this.LogViewer.LogDGV.Columns["Level"].Width = 50;
                this.LogViewer.LogDGV.Columns["Level"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.LogViewer.LogDGV.Columns["Level"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                this.LogViewer.LogDGV.Columns["LoggerName"].DisplayIndex = 2;
                this.LogViewer.LogDGV.Columns["LoggerName"].MinimumWidth = 75;
                this.LogViewer.LogDGV.Columns["LoggerName"].Width = 75;
                this.LogViewer.LogDGV.Columns["LoggerName"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.LogViewer.LogDGV.Columns["LoggerName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                this.LogViewer.LogDGV.Columns["RenderedMessage"].DisplayIndex = 3;
                this.LogViewer.LogDGV.Columns["RenderedMessage"].MinimumWidth = 300;
                this.LogViewer.LogDGV.Columns["RenderedMessage"].Width = 300;
                this.LogViewer.LogDGV.Columns["RenderedMessage"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.LogViewer.LogDGV.Columns["RenderedMessage"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                UpdateTimer.Interval = 1000;
                UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);
                UpdateTimer.Enabled = true;
            }
        }
        /// <summary>
        /// Places targetRow just below the last visible row by making the first displayed row
        /// targetRow minus the visible count, never less than 0. Any exception from setting the
        /// scroll position is swallowed, so the view simply stays where it was.
        /// </summary>
        private void ScrollToRow(int targetRow) {
            try {
                int displayedRows = this.LogViewer.LogDGV.DisplayedRowCount(false);
                targetRow = Math.Max(targetRow - displayedRows, 0);
                this.LogViewer.LogDGV.FirstDisplayedScrollingRowIndex = targetRow;
            } catch (Exception) {
                // do nothing
            }
        }
        private void UpdateTimer_Tick(object sender, EventArgs e) {
            if (this.LogViewer.IsHandleCreated) {
                // The lock covers the whole if statement, so appends wait until the refresh
                // finishes.
                lock (LoggingEvents)
                if (NeedsUpdate) {
                    NeedsUpdate = false;
                    // Saved before the reset, because rebuilding the rows can move the view.
                    int lastViewedRow = this.LogViewer.LogDGV.FirstDisplayedScrollingRowIndex;
                    LoggingEvents.RaiseListChangedEvents = true;
                    LoggingEvents.ResetBindings();
                    LoggingEvents.RaiseListChangedEvents = false;
                    // Every row is recolored after each reset, not only the new ones.
                    for (int i = 0; i < LoggingEvents.Count; i++) {
                        ColorRow(i, LoggingEvents[i].Level);
                    }
                    if (this.LogViewer.AutoScrollBtn.Checked) {
                        // Passing Count makes the newest event the last visible row.
                        ScrollToRow(LoggingEvents.Count);
                    } else {
                        // Restored only while the index still falls within the list; after old
                        // events are trimmed from the front, the same index shows a later event.
                        if (lastViewedRow >= 0 && lastViewedRow < LoggingEvents.Count) {
                            this.LogViewer.LogDGV.FirstDisplayedScrollingRowIndex = lastViewedRow;
                        }
                    }
                }
            }
        }
    }
}
