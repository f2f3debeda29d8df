using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI.SuperContextMenu
{
    /// <summary>
    /// Base of controls made to be shown in a PoperContainer; the container sets HostContainer
    /// when it takes the control, so the control can close or re-show its own pop-up.
    /// </summary>
    public class PopedContainer : UserControl
    {
        public delegate void EventHandler(object sender, EventArgs e);

        private System.ComponentModel.IContainer components;

        public PopedContainer()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual PoperContainer HostContainer { get; set; }

        /// <summary>
        /// Under Mono the menu shortcut search casts the key's top-level control to Form; in a
        /// pop-up that control is the drop-down, so a key typed here would end the program. The
        /// key then simply is no shortcut.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (InvalidCastException)
            {
                return false;
            }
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
}
