/*
 * A list box that shows items but cannot be selected or take focus. The constructor turns off
 * selection mode and clears the Selectable and StandardClick control styles.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// No focus, can not select
    /// </summary>
    public class NFCListBox : ListBox
    {
        private System.ComponentModel.IContainer components;

        public NFCListBox()
        {
            InitializeComponent();
            // In None mode the list keeps no selection, and setting SelectedIndex throws
            // ArgumentException.
            SelectionMode = SelectionMode.None;
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.StandardClick, false);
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
