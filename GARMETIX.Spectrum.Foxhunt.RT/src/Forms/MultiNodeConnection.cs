using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// Asks for several nodes at once, one grid row each.
    /// </summary>
    public partial class MultiNodeConnection : Form
    {
        /// <summary>
        /// The nodes entered, in row order; filled when Connect is pressed and every row is valid.
        /// </summary>
        public List<NodeConnectionStarterInfo> nodeInfo = new List<NodeConnectionStarterInfo>();

        public MultiNodeConnection()
        {
            InitializeComponent();
        }

        private void gridNodes_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[columnDataPort.Index].Value = "9202";
            e.Row.Cells[columnAudioPort.Index].Value = "9300";
            e.Row.Cells[columnFtpPort.Index].Value = "9300";
        }

        /// <summary>
        /// Marks each cell that does not hold an IPv4 address or a port of 2 to 32767; the rows go
        /// out only when none is marked.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            gridNodes.EndEdit();
            List<NodeConnectionStarterInfo> nodes = new List<NodeConnectionStarterInfo>();
            bool valid = true;

            foreach (DataGridViewRow row in gridNodes.Rows)
            {
                if (row.IsNewRow)
                    continue;

                IPAddress address;
                string text = Convert.ToString(row.Cells[columnAddress.Index].Value).Trim();
                bool addressOK = IPAddress.TryParse(text, out address) && address.AddressFamily == AddressFamily.InterNetwork;
                row.Cells[columnAddress.Index].ErrorText = addressOK ? "" : "Invalid Address";
                valid &= addressOK;

                int[] ports = new int[3];
                DataGridViewColumn[] portColumns = { columnDataPort, columnAudioPort, columnFtpPort };
                for (int i = 0; i < 3; i++)
                {
                    bool portOK = int.TryParse(Convert.ToString(row.Cells[portColumns[i].Index].Value), out ports[i]) && ports[i] >= 2 && ports[i] <= 32767;
                    row.Cells[portColumns[i].Index].ErrorText = portOK ? "" : "Invalid Port";
                    valid &= portOK;
                }

                nodes.Add(new NodeConnectionStarterInfo {
                    Address = text,
                    DataPort = ports[0],
                    AudioPort = ports[1],
                    FTPPort = ports[2],
                    Description = Convert.ToString(row.Cells[columnDescription.Index].Value)
                });
            }

            if (valid && nodes.Count > 0)
            {
                nodeInfo = nodes;
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
