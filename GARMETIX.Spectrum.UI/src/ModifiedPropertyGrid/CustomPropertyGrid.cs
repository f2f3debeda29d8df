using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI.ModifiedPropertyGrid
{
    /// <summary>
    /// Property grid that keeps the order its objects' type converters give (categories, then the
    /// converter's order inside each), can expand a row with Tab, and tells whether the user is
    /// editing a value so the owner can hold back refreshes.
    /// </summary>
    public class CustomPropertyGrid : PropertyGrid
    {
        private System.ComponentModel.IContainer components;

        public CustomPropertyGrid()
        {
            InitializeComponent();
            // Categorized without Alphabetical: rows stay in the converter's order.
            PropertySort = PropertySort.Categorized;
        }

        /// <summary>
        /// When true, Tab on a collapsed expandable row expands it instead of moving on.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ExpandOnTab { get; set; }

        /// <summary>
        /// True while a value is being edited: the focus is in the grid's edit box, or one of
        /// the grid's drop-down editors is open.
        /// </summary>
        public bool IsInEditMode()
        {
            if (ContainsFocus && FocusedChild(this) is TextBoxBase)
                return true;
            return Application.OpenForms.Cast<Form>().Any(f => f.Visible &&
                f.GetType().FullName.StartsWith("System.Windows.Forms.PropertyGridInternal."));
        }

        private static Control FocusedChild(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.Focused)
                    return child;
                if (child.ContainsFocus)
                    return FocusedChild(child);
            }
            return null;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (ExpandOnTab && keyData == Keys.Tab)
            {
                GridItem item = SelectedGridItem;
                if (item != null && item.Expandable && !item.Expanded)
                {
                    item.Expanded = true;
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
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
