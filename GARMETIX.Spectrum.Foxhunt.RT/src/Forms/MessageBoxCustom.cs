using System;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;

namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    /// <summary>
    /// A message window that can be shown without blocking, so a caller can close it later (for
    /// example when a node's reply arrives), or shown as a dialog.
    /// </summary>
    public partial class MessageBoxCustom : Form
    {
        public MessageBoxCustom(string message, string title)
        {
            InitializeComponent();
            labelMessage.Text = message;
            Text = title;
        }

        /// <summary>
        /// Shows the message over owner and returns at once.
        /// </summary>
        public void ShowMessage(Form owner)
        {
            if (owner != null)
                FormPosition.Center(owner, this);
            Show(owner);
        }

        /// <summary>
        /// Shows the message over owner and returns once it is closed.
        /// </summary>
        public void ShowMessageBlocking(Form owner)
        {
            if (owner != null)
                FormPosition.Center(owner, this);
            ShowDialog(owner);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
