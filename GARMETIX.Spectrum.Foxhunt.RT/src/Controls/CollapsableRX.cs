/*
 * Hosts the receiver control, docked to fill, in a collapsible panel that starts expanded.
 */
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	public partial class CollapsableRX : UI.CollapsablePanel
	{
		public CollapsableRX()
		{
			InitializeComponent();

			OldHeight = 289;
			Mode = UI.ExpandCollapseMode.Expanded;

			rxControl.BringToFront();
		}
	}
}
