using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Picture that acts as a push button: it shows DownImage while the left mouse button is held
    /// on it and UpImage otherwise. Click is the PictureBox Click.
    /// </summary>
    public class ImageButton : PictureBox
    {
        private System.ComponentModel.IContainer components;
        private Image upImage;
        private Image downImage;

        public ImageButton()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public Image UpImage
        {
            get { return upImage; }
            set
            {
                upImage = value;
                ShowState(false);
            }
        }

        [Browsable(true)]
        [Category("Custom Appearance")]
        public Image DownImage
        {
            get { return downImage; }
            set { downImage = value; }
        }

        /// <summary>
        /// Shows DownImage when down is true, else UpImage; a missing image leaves Image as it is.
        /// </summary>
        protected virtual void ShowState(bool down)
        {
            Image shown = down ? downImage : upImage;
            if (shown != null)
                Image = shown;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Enabled)
                ShowState(true);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ShowState(false);
            base.OnMouseUp(e);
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
        }
    }

    /// <summary>
    /// ImageButton that latches: while Checked it keeps showing DownImage. Checked is set by the
    /// owner (a click does not flip it), as the playback transport buttons do.
    /// </summary>
    public class ImageCheckedBox : ImageButton
    {
        private bool isChecked;

        [Browsable(true)]
        [Category("Custom Appearance")]
        [DefaultValue(false)]
        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                ShowState(false);
            }
        }

        protected override void ShowState(bool down)
        {
            base.ShowState(down || isChecked);
        }
    }
}
