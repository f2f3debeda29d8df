/*
 * Builds a fixed right-click menu for a grid. The constructor adds fifteen top-level entries (menu
 * items grouped by separators) in a set order, then gives each its size, caption and, for some, an
 * icon. No Click handlers are attached here; every item is a public field, so the owning code
 * hooks up behaviour and can change visibility through those fields. The Import entry is added
 * like the others but hidden at the end of construction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    public class DataGridViewContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// All items are created here, at field initialization, so they exist before the
        /// constructor body adds them to Items and sets their properties.
        /// </summary>
        public ToolStripMenuItem contextCopySelected = new ToolStripMenuItem();
        public ToolStripMenuItem contextDeselectAll = new ToolStripMenuItem();
        public ToolStripMenuItem contextDisable = new ToolStripMenuItem();
        public ToolStripMenuItem contextEnable = new ToolStripMenuItem();
        public ToolStripMenuItem contextExport = new ToolStripMenuItem();
        public ToolStripMenuItem contextImport = new ToolStripMenuItem();
        public ToolStripMenuItem contextJumpTo = new ToolStripMenuItem();
        public ToolStripMenuItem contextJumpToHeatmap = new ToolStripMenuItem();
        /// <summary>
        /// The two "From ..." items are not in Items; they appear only in the dropdown of
        /// contextJumpToHeatmap, added in the constructor.
        /// </summary>
        public ToolStripMenuItem contextJumpToHeatmapLast = new ToolStripMenuItem();
        public ToolStripMenuItem contextJumpToHeatmapStart = new ToolStripMenuItem();
        public ToolStripMenuItem contextSelectAll = new ToolStripMenuItem();
        public ToolStripMenuItem contextVerboseColumns = new ToolStripMenuItem();
        /// <summary>
        /// Each separator splits the menu into groups: view options, selection, copy, navigation,
        /// enable state, import and export.
        /// </summary>
        public ToolStripSeparator toolStripSeparator0 = new ToolStripSeparator();
        public ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();
        public ToolStripSeparator toolStripSeparator2 = new ToolStripSeparator();
        public ToolStripSeparator toolStripSeparator3 = new ToolStripSeparator();
        public ToolStripSeparator toolStripSeparator4 = new ToolStripSeparator();

        /// <summary>
        /// Created empty by InitializeComponent and released in Dispose; nothing in this class adds
        /// components to it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public DataGridViewContextMenu()
        {
            // Must run first so the container exists before anything could use it.
            InitializeComponent();

            // The array order is the on-screen order, top to bottom; to move an entry, change its
            // position here rather than its properties below.
            Items.AddRange(new ToolStripItem[] { contextVerboseColumns, 
                                                 toolStripSeparator0,
                                                 contextSelectAll, 
                                                 contextDeselectAll, 
                                                 toolStripSeparator1,
                                                 contextCopySelected, 
                                                 toolStripSeparator2,
                                                 contextJumpTo, 
                                                 contextJumpToHeatmap,
                                                 toolStripSeparator3, 
                                                 contextDisable, 
                                                 contextEnable,
                                                 toolStripSeparator4,
                                                 contextImport,
                                                 contextExport
                                               });
            // The width of 176 is one pixel more than the 175-wide items.
            Size = new System.Drawing.Size(176, 148);

            contextVerboseColumns.Size = new System.Drawing.Size(175, 22);
            contextVerboseColumns.Text = "Verbose Columns";

            toolStripSeparator0.Name = "toolStripSeparator0";
            toolStripSeparator0.Size = new System.Drawing.Size(172, 6);

            contextSelectAll.Size = new System.Drawing.Size(175, 22);
            contextSelectAll.Text = "Select All";

            contextDeselectAll.Size = new System.Drawing.Size(175, 22);
            contextDeselectAll.Text = "Deselect All";

            // Icons come from the project's resources; only the copy, both jump, import and export
            // entries get one.
            contextCopySelected.Image = Properties.Resources.copy;
            contextCopySelected.Size = new System.Drawing.Size(175, 22);
            contextCopySelected.Text = "Copy Selected";

            toolStripSeparator2.Name = "toolStripSeparator1";
            toolStripSeparator2.Size = new System.Drawing.Size(172, 6);

            contextJumpTo.Image = Properties.Resources.clock;
            contextJumpTo.Size = new System.Drawing.Size(175, 22);
            contextJumpTo.Text = "Jump To (No Heatmapping)";

            contextJumpToHeatmap.Image = Properties.Resources.clock;
            contextJumpToHeatmap.Size = new System.Drawing.Size(175, 22);
            contextJumpToHeatmap.Text = "Jump To (With Heatmapping)";
            // Adding the two sub-items here turns this entry into a cascading submenu that offers
            // the two heatmap starting points.
            contextJumpToHeatmap.DropDownItems.AddRange(new ToolStripItem[] { contextJumpToHeatmapStart, contextJumpToHeatmapLast });

            // Submenu items are 165 wide, narrower than the 175 used for top-level entries.
            contextJumpToHeatmapStart.Size = new System.Drawing.Size(165, 22);
            contextJumpToHeatmapStart.Text = "From Start of File";

            contextJumpToHeatmapLast.Size = new System.Drawing.Size(165, 22);
            contextJumpToHeatmapLast.Text = "From Last Data Point";

            toolStripSeparator3.Name = "toolStripSeparator2";
            toolStripSeparator3.Size = new System.Drawing.Size(172, 6);

            contextDisable.Size = new System.Drawing.Size(175, 22);
            contextDisable.Text = "Disable Selected";

            contextEnable.Size = new System.Drawing.Size(175, 22);
            contextEnable.Text = "Enable Selected";

            toolStripSeparator4.Name = "toolStripSeparator3";
            toolStripSeparator4.Size = new System.Drawing.Size(172, 6);

            // Import remains in Items but is set invisible after Export is configured, so to show
            // it again the owner sets contextImport.Visible to true.
            contextImport.Image = Properties.Resources.import;
            contextImport.Size = new System.Drawing.Size(175, 22);
            contextImport.Text = "Import";

            contextExport.Image = Properties.Resources.export;
            contextExport.Size = new System.Drawing.Size(175, 22);
            contextExport.Text = "Export Table";
            // hardcoded to be hidden now.
            contextImport.Visible = false;
        }

        /// <summary>
        /// Disposes the container only on an explicit dispose (disposing is true), then always lets
        /// the base strip release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the component container; all item setup is done in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
