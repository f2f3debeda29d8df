/*
 * Collects export options (output path, Excel or CSV format, and the DF, SA, RX, GPS and DMM
 * categories) and passes them to the host through ExportRequested. The host calls Setup first to
 * show only the available categories and propose a file name that does not yet exist. Pressing
 * Export shows the progress bar and disables the button; the host then reports progress through
 * UpdateProgress and calls ExportEnded to restore the button. In CSV mode the category toggles act
 * as a single-choice group.
 */
using System;
using System.Windows.Forms;
using System.IO;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.FileViews
{
	public partial class ExportDataWindow : UserControl
	{
		#region Class Submit
		/// <summary>
		/// Handlers receive only the options, with no sender argument.
		/// </summary>
		public delegate void ExportOptionEventHandler(ExportOptionEventArgs e);

		// Event declaration
		public event ExportOptionEventHandler ExportRequested;

		#endregion

		public ExportDataWindow()
		{
			InitializeComponent();
		}

		public void ExportEnded()
		{
			pbProgress.Visible = lblProgressBar.Visible = false;
			btnExport.Enabled = true;
		}

		/// <summary>
		/// Disposes children from last to first, because disposing a child removes it from Controls
		/// and a forward loop would skip entries.
		/// </summary>
		public void Release()
		{
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				Controls[i].Dispose();
			}
		}

		/// <summary>
		/// An unavailable category is hidden, disabled and unchecked. The DF, SA and RX spacer
		/// panels are hidden along with their buttons, but the GPS and DMM buttons have no matching
		/// panel here.
		/// </summary>
		public void Setup(bool df, bool sa, bool rx, bool gps, bool dmm, string filename)
		{
			dfBtn.Visible = panelDF.Visible = df;
			dfBtn.Checked = dfBtn.Enabled = df;
			saBtn.Visible = panelSA.Visible = sa;
			saBtn.Checked = saBtn.Enabled = sa;
			rxBtn.Visible = panelRX.Visible = rx;
			rxBtn.Checked = rxBtn.Enabled = rx;
			dmmBtn.Visible = dmm;
			dmmBtn.Checked = dmmBtn.Enabled = dmm;
			gpsBtn.Visible = gps;
			gpsBtn.Checked = gpsBtn.Enabled = gps;

			sfd.InitialDirectory = Path.GetDirectoryName(filename);
			// Probes for a free name: for "run.dat" it tries "run.xlsx", then "run_1.xlsx",
			// "run_2.xlsx" and so on. ChangeExtension with null strips the extension before the
			// suffix is added.
			var fn = Path.ChangeExtension(filename, "xlsx");
			int index = 1;
			while (File.Exists(fn))
				fn = Path.ChangeExtension(Path.ChangeExtension(filename, null) + "_" + (index++), "xlsx");

			sfd.FileName = fn;
			pathBox.Text = sfd.FileName;
		}

		/// <summary>
		/// percent must lie within the bar's Minimum..Maximum range (0 to 100 unless changed),
		/// otherwise ProgressBar throws ArgumentOutOfRangeException.
		/// </summary>
		public void UpdateProgress(int percent, string message)
		{
			pbProgress.Value = percent;
			lblProgressBar.Text = percent + "% - " + message;
		}

		private void BtnExport_Click(object sender, EventArgs e)
		{
			var exportOptionEventArgs = new ExportOptionEventArgs
			{
				Filename = pathBox.Text,
				DF = dfBtn.Checked,
				SA = saBtn.Checked,
				RX = rxBtn.Checked,
				GPS = gpsBtn.Checked,
				DMM = dmmBtn.Checked,
			};

			pbProgress.Visible = lblProgressBar.Visible = true;
			// Stays disabled until the host calls ExportEnded, which prevents a second export from
			// starting while one is running.
			btnExport.Enabled = false;
			ExportRequested?.Invoke(exportOptionEventArgs);
		}

		private void DfBtn_CheckedChanged(object sender, EventArgs e)
		{
			// Relabelling happens on CheckedChanged, so labels also follow the programmatic
			// changes made by the click handlers.
			dfBtn.Text = dfBtn.Checked ? "DF\n(On)" : "DF\n(Off)";
		}

		private void DfBtn_Click(object sender, EventArgs e)
		{
			// In CSV mode the clicked category becomes the only one checked, even if the click had
			// just unchecked it.
			if (typeCSV.Checked)
			{
				dfBtn.Checked = true;
				saBtn.Checked = false;
				rxBtn.Checked = false;
				gpsBtn.Checked = false;
				dmmBtn.Checked = false;
			}

			// In Excel mode, unchecking every category disables Export.
			btnExport.Enabled = dfBtn.Checked || saBtn.Checked || rxBtn.Checked || gpsBtn.Checked || dmmBtn.Checked;
		}

		private void GpsBtn_CheckedChanged(object sender, EventArgs e)
		{
			gpsBtn.Text = gpsBtn.Checked ? "GPS\n(On)" : "GPS\n(Off)";
		}

		private void GpsBtn_Click(object sender, EventArgs e)
		{
			if (typeCSV.Checked)
			{
				dfBtn.Checked = false;
				saBtn.Checked = false;
				rxBtn.Checked = false;
				gpsBtn.Checked = true;
				dmmBtn.Checked = false;
			}

			btnExport.Enabled = dfBtn.Checked || saBtn.Checked || rxBtn.Checked || gpsBtn.Checked || dmmBtn.Checked;
		}

		private void PathBtn_Click(object sender, EventArgs e)
		{
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				var extension = Path.GetExtension(sfd.FileName);
				// This match is case-sensitive, so ".XLSX" falls to the else branch, where its
				// extension is rewritten in lowercase for the current format.
				if (extension == ".xlsx")
					typeExcel.Checked = true;
				else if (extension == ".csv")
					typeCSV.Checked = true;
				else
					sfd.FileName = Path.ChangeExtension(sfd.FileName, typeExcel.Checked ? "xlsx" : "csv");

				pathBox.Text = sfd.FileName;
			}
		}

		private void RxBtn_CheckedChanged(object sender, EventArgs e)
		{
			rxBtn.Text = rxBtn.Checked ? "RX\n(On)" : "RX\n(Off)";
		}

		private void RxBtn_Click(object sender, EventArgs e)
		{
			if (typeCSV.Checked)
			{
				dfBtn.Checked = false;
				saBtn.Checked = false;
				rxBtn.Checked = true;
				gpsBtn.Checked = false;
				dmmBtn.Checked = false;
			}

			btnExport.Enabled = dfBtn.Checked || saBtn.Checked || rxBtn.Checked || gpsBtn.Checked || dmmBtn.Checked;
		}

		private void SaBtn_CheckedChanged(object sender, EventArgs e)
		{
			saBtn.Text = saBtn.Checked ? "SA\n(On)" : "SA\n(Off)";
		}

		private void SaBtn_Click(object sender, EventArgs e)
		{
			if (typeCSV.Checked)
			{
				dfBtn.Checked = false;
				saBtn.Checked = true;
				rxBtn.Checked = false;
				gpsBtn.Checked = false;
				dmmBtn.Checked = false;

			}

			btnExport.Enabled = dfBtn.Checked || saBtn.Checked || rxBtn.Checked || gpsBtn.Checked || dmmBtn.Checked;
		}

		private void dmmBtn_CheckedChanged(object sender, EventArgs e)
		{
			dmmBtn.Text = dmmBtn.Checked ? "DMM\n(On)" : "DMM\n(Off)";
		}

		private void dmmBtn_Click(object sender, EventArgs e)
		{
			if (typeCSV.Checked)
			{
				dfBtn.Checked = false;
				saBtn.Checked = false;
				rxBtn.Checked = false;
				dmmBtn.Checked = true;
				gpsBtn.Checked = false;
			}

			btnExport.Enabled = dfBtn.Checked || saBtn.Checked || rxBtn.Checked || gpsBtn.Checked || dmmBtn.Checked;
		}

		/// <summary>
		/// Both radio buttons raise this handler, and PathBtn_Click raises it by setting one of
		/// them. Each run reapplies the same extension and selection.
		/// </summary>
		private void Type_CheckedChanged(object sender, EventArgs e)
		{
			if (typeExcel.Checked)
			{
				sfd.FileName = Path.ChangeExtension(sfd.FileName, "xlsx");
				pathBox.Text = sfd.FileName;
			}
			else
			{
				sfd.FileName = Path.ChangeExtension(sfd.FileName, "csv");
				pathBox.Text = sfd.FileName;
				// Picks the first enabled category in the order DF, SA, RX, GPS, DMM. If none is
				// enabled, the checks are left unchanged.
				if (dfBtn.Enabled)
				{
					dfBtn.Checked = true;
					saBtn.Checked = false;
					rxBtn.Checked = false;
					gpsBtn.Checked = false;
					dmmBtn.Checked = false;
				}
				else if (saBtn.Enabled)
				{
					dfBtn.Checked = false;
					saBtn.Checked = true;
					rxBtn.Checked = false;
					gpsBtn.Checked = false;
					dmmBtn.Checked = false;
				}
				else if (rxBtn.Enabled)
				{
					dfBtn.Checked = false;
					saBtn.Checked = false;
					rxBtn.Checked = true;
					gpsBtn.Checked = false;
					dmmBtn.Checked = false;
				}
				else if (gpsBtn.Enabled)
				{
					dfBtn.Checked = false;
					saBtn.Checked = false;
					rxBtn.Checked = false;
					gpsBtn.Checked = true;
					dmmBtn.Checked = false;
				}
				else if (dmmBtn.Enabled)
				{
					dfBtn.Checked = false;
					saBtn.Checked = false;
					rxBtn.Checked = false;
					gpsBtn.Checked = false;
					dmmBtn.Checked = true;
				}
			}
		}
	}
}
