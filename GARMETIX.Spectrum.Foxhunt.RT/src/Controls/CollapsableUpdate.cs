/*
 * Compares a node's version with the newest available one in a collapsible panel that starts
 * collapsed. Setting either version updates its label and recomputes UpdateAvailable. When the
 * current version is lower, UpdateAvailable enables the Update button and gives the title a pink
 * colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	public partial class CollapsableUpdate : UI.CollapsablePanel
	{
		public CollapsableUpdate()
		{
			InitializeComponent();
			OldHeight = 64;
			Mode = UI.ExpandCollapseMode.Collapsed;
		}

		private Version currentVersion = new Version("0.0.0.0");
		public Version CurrentVersion
		{
			get { return currentVersion; }
			set
			{
				// Null is ignored, so the previous version and its label stay in place.
				if (value != null)
				{
					currentVersion = value;
					labelNodeVersionEntry.Text = currentVersion.ToString();
					UpdateAvailable = (currentVersion.CompareTo(newestVersion) < 0);
				}
			}
		}

		private Version newestVersion = new Version("0.0.0.0");
		public Version NewestVersion
		{
			get { return newestVersion; }
			set
			{
				if (value != null)
				{
					newestVersion = value;
					labelNewestVersionEntry.Text = newestVersion.ToString();
					UpdateAvailable = (currentVersion.CompareTo(newestVersion) < 0);
				}
			}
		}

		public bool UpdateAvailable
		{
			set
			{
				if (value)
				{
					updateButton.Enabled = true;
					Title = "Version: Update Available";
					TitleColor = Color.FromArgb(255, 192, 192);
				}
				else
				{
					updateButton.Enabled = false;
					Title = "Version: Up To Date";
					TitleColor = Color.FromArgb(175, 206, 241);
				}
			}
		}
	}
}
