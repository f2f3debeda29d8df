/*
 * Shows recent log events in a DataGridView, newest first. The constructor binds a BindingList of
 * events to the grid through a BindingSource and arranges the columns generated from
 * LoggingEvent's properties. Append moves each event onto the grid's UI thread, where
 * UpdateControl inserts it at the top, trims the list to 100 entries and colours the new row from
 * the level mapping. AddMapping entries take effect only once ActivateOptions has rebuilt that
 * mapping.
 */
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using log4net.Core;

namespace GARMETIX.Spectrum.Logging
{
    public class DataGridViewAppender : AppenderSkeleton
    {
        private DataGridView dataGridView;
        private readonly int maxRecordsLength = 100; 
        /// <summary>
        /// The grid shows this list through the binding source, so each insert or removal here
        /// becomes a row change. Because of that, it is only modified on the grid's UI thread.
        /// </summary>
        private BindingList<LoggingEvent> allLoggingEvents = new BindingList<LoggingEvent>();
        private log4net.Util.LevelMapping levelMapping = new log4net.Util.LevelMapping();

        public DataGridViewAppender(DataGridView myDataGridView)
        {
            dataGridView = myDataGridView;

            BindingSource source = new BindingSource();
            source.DataSource = allLoggingEvents;

            dataGridView.DataSource = source;

            // Column lookups by name rely on the grid having generated one column per LoggingEvent
            // property. A missing name returns null, and the assignment then throws.
            dataGridView.Columns["LocationInformation"].Visible = false;
            dataGridView.Columns["MessageObject"].Visible = false;
            dataGridView.Columns["Repository"].Visible = false;
            dataGridView.Columns["ThreadName"].Visible = false;
            dataGridView.Columns["UserName"].Visible = false;
            dataGridView.Columns["Identity"].Visible = false;
            dataGridView.Columns["Domain"].Visible = false;
            dataGridView.Columns["Properties"].Visible = false;
            dataGridView.Columns["Fix"].Visible = false;
            dataGridView.Columns["ExceptionObject"].Visible = false;

            dataGridView.Columns["TimeStamp"].DisplayIndex = 0;
            dataGridView.Columns["TimeStamp"].MinimumWidth = 110;
            dataGridView.Columns["TimeStamp"].Width = 110;
            dataGridView.Columns["TimeStamp"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns["TimeStamp"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns["Level"].DisplayIndex = 1;
            dataGridView.Columns["Level"].MinimumWidth = 50;
            dataGridView.Columns["Level"].Width = 50;
            dataGridView.Columns["Level"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns["Level"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns["LoggerName"].DisplayIndex = 2;
            dataGridView.Columns["LoggerName"].MinimumWidth = 75;
            dataGridView.Columns["LoggerName"].Width = 75;
            dataGridView.Columns["LoggerName"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView.Columns["LoggerName"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            dataGridView.Columns["RenderedMessage"].DisplayIndex = 3;
            dataGridView.Columns["RenderedMessage"].MinimumWidth = 300;
            dataGridView.Columns["RenderedMessage"].Width = 300;
            dataGridView.Columns["RenderedMessage"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridView.Columns["RenderedMessage"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// With this true, log4net refuses to append until a Layout is assigned, even though
        /// UpdateControl stores the raw event rather than layout text.
        /// </summary>
        protected override bool RequiresLayout
        {
            get { return true; }
        }

        public override void ActivateOptions()
        {
            base.ActivateOptions();
            // The level mapping builds its lookup table here, so mappings added after this call
            // are not found by Lookup until it runs again.
            levelMapping.ActivateOptions();
        }
        public void AddMapping(LevelTextStyle mapping)
        {
            levelMapping.Add(mapping);
        }

        protected override void Append(LoggingEvent LoggingEvent)
        {
            // Invoke is synchronous, so a logging thread blocks until the UI thread has added the
            // row.
            if (dataGridView.InvokeRequired)
            {
                dataGridView.Invoke(new UpdateControlDelegate(UpdateControl), new object[] { LoggingEvent });
            }
            else
            {
                UpdateControl(LoggingEvent);
            }
        }

        private void UpdateControl(LoggingEvent loggingEvent)
        {
            // This enforces a cap of 100 rows. When the list already holds 100 items, index 99
            // (the oldest, at the bottom) is removed before the insert, e.g. 100 → 99 → 100.
            if (allLoggingEvents.Count > maxRecordsLength - 1)
            {
                allLoggingEvents.RemoveAt(maxRecordsLength - 1);
            }
            allLoggingEvents.Insert(0, loggingEvent);

            // Lookup returns the entry for the nearest mapped level at or below the event's level.
            // With none, the new row keeps the grid's default style.
            LevelTextStyle entry = levelMapping.Lookup(loggingEvent.Level) as LevelTextStyle;
            if (entry != null)
            {
                int rowIndex = 0;
                dataGridView.Rows[rowIndex].DefaultCellStyle.BackColor = entry.BackColor;
                dataGridView.Rows[rowIndex].DefaultCellStyle.ForeColor = entry.TextColor;
            }

            // Selecting row 0 highlights the event that was just inserted.
            dataGridView.Rows[0].Selected = true;
        }

        /// <summary>
        /// Matches UpdateControl's signature so Append can pass it to Control.Invoke.
        /// </summary>
        private delegate void UpdateControlDelegate(LoggingEvent loggingEvent);
    }
}
