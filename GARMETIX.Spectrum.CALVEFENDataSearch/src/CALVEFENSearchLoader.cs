using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    /// <summary>
    /// Small window that runs CALVEFENDataConnection.Connect on a worker thread and shows its
    /// progress messages. It closes itself once the data is loaded without errors; otherwise it
    /// stays open with what went wrong until the user closes it.
    /// </summary>
    public partial class CALVEFENSearchLoader : Form
    {
        private CALVEFENDataConnection dataConnection;

        public CALVEFENSearchLoader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the window over the top-left corner of owner and starts the connection.
        /// </summary>
        public void Connect(CALVEFENDataConnection dataConnection, Control owner)
        {
            this.dataConnection = dataConnection;
            dataConnection.CALVEFENDataConnectionProgress += dataConnection_Progress;
            dataConnection.CALVEFENDataConnectionComplete += dataConnection_Complete;
            if (owner != null)
            {
                StartPosition = FormStartPosition.Manual;
                Location = owner.PointToScreen(Point.Empty);
            }
            Show(owner == null ? null : owner.FindForm());

            Thread connectThread = new Thread(() =>
            {
                // isMediaCurrent and the download check can throw; the message is shown instead.
                try { dataConnection.Connect(); }
                catch (Exception ex) { ShowStatus(ex.Message, true); }
            });
            connectThread.IsBackground = true;
            connectThread.Start();
        }

        private void dataConnection_Progress(object sender, CALVEFENDataConnection.CALVEFENDataConnectionProgressEventArgs e)
        {
            ShowStatus(e.Message, false);
        }

        private void dataConnection_Complete(object sender, CALVEFENDataConnection.CALVEFENDataConnectionCompleteArgs e)
        {
            dataConnection.CALVEFENDataConnectionProgress -= dataConnection_Progress;
            dataConnection.CALVEFENDataConnectionComplete -= dataConnection_Complete;
            string status = dataConnection.isLocalDatabaseLoaded
                ? e.CALVEFENData.Rows.Count + " CALVEFEN records loaded"
                : "No CALVEFEN records loaded";
            if (e.ErrorConditons.Count > 0)
                status += ": " + string.Join(", ", e.ErrorConditons.Select(err => err.ToString()).ToArray());
            ShowStatus(status, true);
            if (dataConnection.isLocalDatabaseLoaded && e.ErrorConditons.Count == 0)
                InvokeIfOpen(Close);
        }

        /// <summary>
        /// Shows a message from any thread; finished stops the progress bar.
        /// </summary>
        private void ShowStatus(string message, bool finished)
        {
            InvokeIfOpen(() =>
            {
                statusLabel.Text = message;
                if (finished)
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.Value = progressBar.Maximum;
                }
            });
        }

        private void InvokeIfOpen(Action action)
        {
            if (IsDisposed || !IsHandleCreated)
                return;
            try { BeginInvoke(action); }
            catch (InvalidOperationException) { }
        }
    }
}
