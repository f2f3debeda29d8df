/*
 * Hosts the spectrum analyzer in a collapsible panel that can move into its own always-on-top
 * window and back. PopOut records the parent's children and their child indices, then moves the
 * panel into a new tool window. PopIn docks it back at the bottom of that parent and restores
 * those indices. Closing the window by hand runs PopIn through FormClosing, and a flag stops the
 * closing form from being closed again. Clicking the label switches between the two.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	public partial class CollapsableSA : UI.CollapsablePanel
	{
		private Form FloatingForm = null;
		private Control Host = null;

		private bool PoppedOut = false;
		private bool FloatingFormClosing = false;

		/// <summary>
		/// Parallel lists: entry i holds a host child and the child index it had when the panel
		/// popped out.
		/// </summary>
		private List<int> HostControlIndices = new List<int>();
		private List<Control> HostControls = new List<Control>();

		public string NodeInfo = "";

		public CollapsableSA()
		{
			InitializeComponent();

			OldHeight = 289;
			Mode = UI.ExpandCollapseMode.Expanded;
		}

		public void PopIn()
		{
			labelPoppedOut.Enabled = false;

			if (PoppedOut)
			{
				PoppedOut = false;
				labelPoppedOut.Text = "Pop Out";

				if (Mode == UI.ExpandCollapseMode.Collapsed)
					Mode = UI.ExpandCollapseMode.Expanded;

				Dock = DockStyle.Bottom;
				Host.Controls.Add(this);

				for (int i = 0; i < HostControls.Count; i++)
					Host.Controls.SetChildIndex(HostControls[i], HostControlIndices[i]);

				// When PopIn is called from FormClosing, the form is already closing, so it is
				// neither closed nor disposed here.
				if (!FloatingFormClosing)
				{
					FloatingForm.Close();
					FloatingForm.Dispose();
				}
				FloatingForm = null;
			}

			labelPoppedOut.Enabled = true;
		}

		public void PopOut()
		{
			labelPoppedOut.Enabled = false;

			if (!PoppedOut)
			{
				PoppedOut = true;
				labelPoppedOut.Text = "Pop In";

				Host = Parent;

				for (int i = 0; i < Host.Controls.Count; i++)
				{
					HostControls.Add(Host.Controls[i]);
					HostControlIndices.Add(Host.Controls.GetChildIndex(Host.Controls[i]));
				}

				if (Mode == UI.ExpandCollapseMode.Collapsed)
					Mode = UI.ExpandCollapseMode.Expanded;

				FloatingForm = new Form();
				FloatingForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				FloatingForm.Size = new Size(Size.Width + 15, Size.Height + 45);
				FloatingForm.MinimumSize = new Size(Size.Width + 15, Size.Height + 45);
				FloatingForm.TopMost = true;
				FloatingForm.Text = "Foxhunt RT | " + NodeInfo;

				FloatingForm.FormClosing += FloatingForm_FormClosing;

				FloatingForm.Controls.Add(this);
				Dock = DockStyle.Fill;

				FloatingForm.Show();
			}

			labelPoppedOut.Enabled = true;
		}

		private void FloatingForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			FloatingFormClosing = true;
			PopIn();
			FloatingFormClosing = false;
		}

		private void labelPoppedOut_Click(object sender, EventArgs e)
		{
			if (!PoppedOut)
				PopOut();
			else
				PopIn();
		}
	}
}
