using System;
using System.Net;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// Asks for the address, ports and description of one node to connect to.
    /// </summary>
    public partial class NodeConnection : Form
    {
        public NodeConnection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An IPv4 address; the node link takes address literals only.
        /// </summary>
        public string Address => tbAddress.Text.Trim();

        public int AudioPort => (int)nudAudioPort.Value;

        public int DataPort => (int)nudDataPort.Value;

        public string Description => tbDescription.Text;

        public int FTPPort => (int)nudFtpPort.Value;

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            IPAddress address;
            bool valid = IPAddress.TryParse(Address, out address) && address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork;
            labelAddressError.Visible = !valid;
            if (valid)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
