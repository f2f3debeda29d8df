/*
 * Runs one FtpClient per node and shows each in its own grid row; row i, Clients[i] and
 * NodeDetails[i] always refer to the same node. Start fills the rows and starts the clients, then
 * a 500 ms timer copies each client's counters into its row. Polling stops once every client
 * reports a nonzero total equal to its current amount. Client status events update the row's
 * status cell and the label of its Action cell, and a click on that cell either cancels the client
 * or builds a new one in the same slot. File-list events are passed on, and the reload button
 * raises ReloadRequested.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    public partial class M_FileRetriever : UserControl
    {
        /// <summary>
        /// Re-raised with this control as sender and the client's event data unchanged.
        /// </summary>
        public event FtpClientFileListEventHandler FileListUpdated;
        public event EventHandler ReloadRequested;

        /// <summary>
        /// Kept in step with the grid rows; client IDs equal the row index given at Start, and
        /// status events use e.ID as the row index.
        /// </summary>
        private List<FtpClient> Clients = new List<FtpClient>();
        private List<NodeDetail> NodeDetails = new List<NodeDetail>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so UpdateProgress can write to the grid
        /// directly.
        /// </summary>
        private Timer UpdateTimer = new Timer();

        public M_FileRetriever()
        {
            InitializeComponent();

            GARMETIX.Spectrum.UI.DataGridViewProgressColumn pb = new GARMETIX.Spectrum.UI.DataGridViewProgressColumn()
            {
                Name = "ColProgress",
                HeaderText = "Progress"
            };
            // Index 5 places the progress column between Size and Speed; other code looks cells up
            // by name, so the shift does not affect it.
            dgv.Columns.Insert(5, pb);
        }

        /// <summary>
        /// Rows follow the order of nodeDetails, and each index i also becomes the client ID and
        /// the file prefix "Node{i}_".
        /// </summary>
        public void Start(List<NodeDetail> nodeDetails, string basePath, List<string> prototypes)
        {
            for (int i = 0; i < nodeDetails.Count; i++)
            {
                NodeDetails.Add(nodeDetails[i]);
                DataGridViewRow row = dgv.Rows[dgv.Rows.Add()];
                row.Cells["ColDescription"].Value = nodeDetails[i].Description;
                row.Cells["ColAddress"].Value = nodeDetails[i].Address;
                row.Cells["ColPort"].Value = nodeDetails[i].Port;
                row.Cells["ColFiles"].Value = "";
                row.Cells["ColSize"].Value = "";
                row.Cells["ColProgress"].Value = 0;
                row.Cells["ColSpeed"].Value = "";
                row.Cells["ColStatus"].Value = "Connecting";
                row.Cells["ColAction"].Value = "Pause";
                AddConnection(i, nodeDetails[i], basePath, prototypes);                
            }

            UpdateTimer.Tick += UpdateTimer_Tick;
            UpdateTimer.Interval = 500;
            UpdateTimer.Start();
        }

        public void Stop()
        {
            // Walks backwards so RemoveAt does not shift indices not yet visited, and removes the
            // entry from all three lists together.
            for (int i = Clients.Count - 1; i >= 0; i--)
            {
                Clients[i].Cancel();                
                NodeDetails.RemoveAt(i);
                Clients.RemoveAt(i);
                dgv.Rows.RemoveAt(i);
            }
        }

        private void UpdateTimer_Tick(object sender, System.EventArgs e)
        {
            UpdateProgress();
        }

        private void UpdateProgress()
        {
            // Example: a total of 10 MB with 10 MB done closes the client and counts as done; 4 MB
            // done, or either value still 0, keeps the timer running.
            bool done = true;
            for (int i = 0; i < Clients.Count; i++)
            {
                dgv.Rows[i].Cells["ColFiles"].Value = Clients[i].CurrentFileString;
                dgv.Rows[i].Cells["ColSize"].Value = Clients[i].TotalMBString;
                dgv.Rows[i].Cells["ColProgress"].Value = Clients[i].CurrentProgress;
                dgv.Rows[i].Cells["ColSpeed"].Value = Clients[i].TransferRate;

                // Once all clients are done (or failed) there is no reason to keep checking, stop the timer.
                if (Clients[i].TotalMB != 0 && Clients[i].CurrentMB != 0)
                {
                    if (Clients[i].TotalMB != Clients[i].CurrentMB)
                        done = false;
                    else
                        Clients[i].Close();
                }
                else
                {
                    done = false;
                }
            }

            if (done)
                UpdateTimer.Stop();
        }

        /// <summary>
        /// An index of -1 means the client is appended rather than replacing an existing slot.
        /// </summary>
        private void AddConnection(int id, NodeDetail nd, string basePath, List<string> prototypes)
        {
            AddConnection(id, nd, basePath, prototypes, -1);
        }

        private void AddConnection(int id, NodeDetail nd, string basePath, List<string> prototypes, int index)
        {
            FtpClient newConnection = new FtpClient(id, nd.Address, nd.Port);
            // Handlers are attached before Begin so events raised once the client starts reach
            // this control.
            newConnection.StatusChanged += Client_StatusChanged;
            newConnection.DownloadCompleted += Client_DownloadCompleted;
            newConnection.FileListUpdated += Client_FileListUpdated;
                        
            if (index == -1)
                Clients.Add(newConnection);
            else
                Clients[index] = newConnection;

            newConnection.Begin(basePath, $"Node{id}_", prototypes);
        }

        private void Client_FileListUpdated(object sender, FtpClientFileListEventArgs e)
        {
            if (FileListUpdated != null)
                FileListUpdated(this, e);
        }

        private void Client_StatusChanged(object sender, FtpClientStatusEventArgs e)
        {
            try
            {
                // Runs on the control's UI thread; any exception from Invoke or from the update
                // itself is swallowed.
                this.Invoke(new MethodInvoker(() =>
                {
                    try
                    {
                        if(dgv != null && e.ID < dgv.Rows.Count)
                            dgv.Rows[e.ID].Cells["ColStatus"].Value = e.Status;

                        // Maps status to button label: Paused gives Resume, connection failures
                        // give Try Again, and Complete or No Files Found clear the label, which
                        // makes clicks do nothing; any other status keeps the current label.
                        if (e.Status == "Paused")
                            dgv.Rows[e.ID].Cells["ColAction"].Value = "Resume";
                        else if (e.Status == "Disconnected" || e.Status.Contains("Could Not Connect") || e.Status.Contains("Unknown Error"))
                            dgv.Rows[e.ID].Cells["ColAction"].Value = "Try Again";
                        else if (e.Status == "Complete" || e.Status.Contains("No Files Found"))
                            dgv.Rows[e.ID].Cells["ColAction"].Value = "";

                        // Enabling is one-way; this code never disables the button again.
                        if (e.Status.Contains("File Ready"))
                            btnReload.Enabled = true;
                    }
                    catch
                    {
                    }
                }));
            }
            catch
            {
            }
        }

        private void Client_DownloadCompleted(object sender, System.EventArgs e)
        {
            try
            {
                // Refreshes progress right away instead of waiting for the next timer tick.
                this.Invoke(new MethodInvoker(UpdateProgress));
            }
            catch
            {
            }
        }

        private void Dgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row, so header clicks are ignored.
            if(e.RowIndex >= 0 && e.ColumnIndex == ColAction.Index)
            {
                string action = (string)dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                // Pause only cancels the client; the resulting status event supplies the Resume
                // label.
                if (action == "Pause")
                    Clients[e.RowIndex].Cancel();
                else if (action == "Resume" || action == "Try Again")
                {
                    // The new client reuses the old one's ID, base path and prototypes and takes
                    // the same slot, so the row mapping stays intact.
                    int id = Clients[e.RowIndex].ID;
                    NodeDetail nd = NodeDetails[e.RowIndex];
                    string basePath = Clients[e.RowIndex].BasePath;
                    List<string> prototypes = Clients[e.RowIndex].Prototypes;

                    dgv.Rows[e.RowIndex].Cells["ColAction"].Value = "Pause";
                    Clients[e.RowIndex] = null;
                    AddConnection(id, nd, basePath, prototypes, e.RowIndex);
                }
            }
        }

        private void BtnReload_Click(object sender, EventArgs e)
        {
            // Raised with the button, not this control, as sender.
            if (ReloadRequested != null)
                ReloadRequested(btnReload, e);
        }
    }
}
