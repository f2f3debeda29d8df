/*
 * Renders log4net events into a RichTextBox and takes per-level colours from a LevelMapping. Each
 * write is moved onto the box's UI thread. Mappings must be added through AddMapping before
 * ActivateOptions runs, because ActivateOptions builds the lookup that the colour step uses.
 */
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Logging
{
    /// <summary>
    /// log4net appender that writes each rendered event to a RichTextBox, coloured by the
    /// LevelTextStyle mapped to its level.
    /// </summary>
    public class RichTextBoxAppender : log4net.Appender.AppenderSkeleton
    {
        private RichTextBox RichTextBox;
        private log4net.Util.LevelMapping LevelMapping = new log4net.Util.LevelMapping();
        private delegate void UpdateControlDelegate(log4net.Core.LoggingEvent loggingEvent);

        public RichTextBoxAppender(RichTextBox myRichTextBox)
        {
            this.RichTextBox = myRichTextBox;
        }
        protected override bool RequiresLayout
        {
            get { return true; }
        }
        public override void ActivateOptions()
        {
            base.ActivateOptions();
            // LevelMapping.Lookup only sees the entries sorted here, so mappings added later are
            // ignored until ActivateOptions runs again.
            this.LevelMapping.ActivateOptions();
        }
        public void AddMapping(LevelTextStyle mapping)
        {
            this.LevelMapping.Add(mapping);
        }
        /// <summary>
        /// BeginInvoke queues the write and returns at once, so a logging thread never waits on the
        /// UI.
        /// </summary>
        protected override void Append(log4net.Core.LoggingEvent LoggingEvent)
        {
            // The text box is written on its own UI thread.
            if (this.RichTextBox.InvokeRequired)
                this.RichTextBox.BeginInvoke(new UpdateControlDelegate(UpdateControl), LoggingEvent);
            else
                UpdateControl(LoggingEvent);
        }
        private void UpdateControl(log4net.Core.LoggingEvent loggingEvent)
        {
            // Lookup returns the mapping of the highest mapped level at or below the event's
            // level. If only Info and Error are mapped, Warn is coloured like Info.
            var styling = this.LevelMapping.Lookup(loggingEvent.Level) as LevelTextStyle;
            // Collapsing the selection at the end makes the colours set below apply only to the
            // appended text.
            this.RichTextBox.SelectionStart = this.RichTextBox.TextLength;
            this.RichTextBox.SelectionLength = 0;
            if (styling != null)
            {
                this.RichTextBox.SelectionColor = styling.TextColor.IsEmpty ? this.RichTextBox.ForeColor : styling.TextColor;
                this.RichTextBox.SelectionBackColor = styling.BackColor.IsEmpty ? this.RichTextBox.BackColor : styling.BackColor;
            }
            this.RichTextBox.AppendText(RenderLoggingEvent(loggingEvent));
            this.RichTextBox.ScrollToCaret();
        }
    }
}
