using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Map zoom control: a "+" button over a "-" button, each half the height. The map owner
    /// handles ZoomInClick and ZoomOutClick.
    /// </summary>
    public class ZoomButton : UserControl
    {
        private System.ComponentModel.IContainer components;
        private NFCButton zoomInButton;
        private NFCButton zoomOutButton;

        public ZoomButton()
        {
            InitializeComponent();
        }

        public event EventHandler ZoomInClick;

        public event EventHandler ZoomOutClick;

        private void ZoomInButton_Click(object sender, EventArgs e)
        {
            // Raised with the ZoomButton as sender, not the inner button.
            ZoomInClick?.Invoke(this, e);
        }

        private void ZoomOutButton_Click(object sender, EventArgs e)
        {
            ZoomOutClick?.Invoke(this, e);
        }

        /// <summary>
        /// The buttons are placed here rather than docked, so each keeps half the height at any
        /// size.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Integer halving gives the extra pixel of an odd height to the lower button, so 67
            // gives 33 and 34.
            int half = ClientSize.Height / 2;
            zoomInButton.SetBounds(0, 0, ClientSize.Width, half);
            zoomOutButton.SetBounds(0, half, ClientSize.Width, ClientSize.Height - half);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.zoomInButton = new NFCButton();
            this.zoomOutButton = new NFCButton();
            this.SuspendLayout();
            // 
            // zoomInButton
            // 
            this.zoomInButton.BackColor = Color.FromArgb(59, 71, 83);
            this.zoomInButton.FlatStyle = FlatStyle.Flat;
            this.zoomInButton.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.zoomInButton.Name = "zoomInButton";
            this.zoomInButton.Text = "+";
            this.zoomInButton.UseVisualStyleBackColor = false;
            this.zoomInButton.Click += new EventHandler(this.ZoomInButton_Click);
            // 
            // zoomOutButton
            // 
            this.zoomOutButton.BackColor = Color.FromArgb(59, 71, 83);
            this.zoomOutButton.FlatStyle = FlatStyle.Flat;
            this.zoomOutButton.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
            this.zoomOutButton.Name = "zoomOutButton";
            this.zoomOutButton.Text = "-";
            this.zoomOutButton.UseVisualStyleBackColor = false;
            this.zoomOutButton.Click += new EventHandler(this.ZoomOutButton_Click);
            // 
            // ZoomButton
            // 
            this.Controls.Add(this.zoomInButton);
            this.Controls.Add(this.zoomOutButton);
            this.Name = "ZoomButton";
            this.Size = new Size(33, 67);
            this.ResumeLayout(false);
        }
    }
}
