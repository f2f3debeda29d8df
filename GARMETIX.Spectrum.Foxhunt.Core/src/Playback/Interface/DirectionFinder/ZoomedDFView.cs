/*
 * A user control that plots per-record signal and quality levels as two column charts sharing one
 * X window, which is centred on a current record and sized by a zoom slider. Records can be
 * disabled or re-enabled by dragging a range, by the filter popup or by the buttons. Disabled
 * records are repainted in a second colour. The disabled set lives in
 * DataSource.DisabledRowIndices. Every edit first snapshots that list for a one-step undo, then
 * ends in UpdateDisabledCount, which refreshes the label and raises DataSource's change event.
 * DataSource must be set and PlotData called before the other public methods, because the helpers
 * recolour chart points by record position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using GARMETIX.Spectrum.UI.SuperContextMenu;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder
{
	public class ZoomedDFView : UserControl
	{
		/// <summary>
		/// Read without null checks by most handlers, so it must be assigned before PlotData or any
		/// user interaction.
		/// </summary>
		public DataSourceDF DataSource = null; 

		private Color ColorDisabled = Color.Pink;
		private Color ColorEnabled = Color.DodgerBlue;
		/// <summary>
		/// Width of the visible X window in records, kept even so that it splits equally around the
		/// current record; it ranges between the minimum and the maximum set in PlotData.
		/// </summary>
		private int DataPointDisplaySize = 30;
		private int DataPointDisplaySizeMaximum = 30;
		private int DataPointDisplaySizeMinimum = 30;
		private DisableFilter disableFilter = new DisableFilter();
		/// <summary>
		/// Popup hosting disableFilter; it opens under the Filter button, and its Input event is
		/// handled by DisableFilter_Input.
		/// </summary>
		private PoperContainer disabledFilterContainer = null;
		/// <summary>
		/// The last hovered chart and mouse arguments are kept so UpdateCurrent can replay the
		/// marker update when the window moves under a stationary mouse.
		/// </summary>
		private Chart HoveredChart = null;
		private MouseEventArgs HoveredMousePos = null;
		/// <summary>
		/// One-level undo snapshot; BtnUndo_Click swaps it with the live list, so a second Undo
		/// reverts the first.
		/// </summary>
		private List<int> PreviousDisabledRowIndices = new List<int>();
		/// <summary>
		/// Last index given to UpdateCurrent; zoom changes re-centre on it.
		/// </summary>
		private int CurrentPositionIndex = 0;

		public ZoomedDFView()
		{
			InitializeComponent();
			disabledFilterContainer = new PoperContainer(disableFilter);
			disableFilter.Input += new DisableFilter.DisableFilterEventHandler(DisableFilter_Input);
		}

		private IContainer components;
		private Chart chartSignal;
		private Chart chartQuality;
		private UI.NFCButton btnDisableAll;
		private UI.NFCButton btnDisableSig;
		private UI.NFCButton btnEnable;
		private UI.NFCButton btnUndo;
		private Label lblDisabled;
		private GroupBox gbDisable;
		private GroupBox gbCurrent;
		private Label lblCurQual;
		private Label lblCurSig;
		private Label lblCurTime;
		private Label lblCurDate;
		private GroupBox gbMarker;
		private Label lblMkrQual;
		private Label lblMkrSig;
		private Label lblMkrTime;
		private Label lblMkrDate;
		private GroupBox groupBox4;
		private GroupBox groupBox5;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel1;
		private GroupBox groupBox1;
		private TrackBar tbZoom;

		/// <summary>
		/// Takes a copy of the list and only recolours each point (modifyList false) because the
		/// list is already in place; no change event is raised, since this is a load rather than an
		/// edit. Chart points must already exist, so PlotData has to run first.
		/// </summary>
		public void LoadDisabledIndices(List<int> indicies)
		{
			DataSource.DisabledRowIndices = indicies.ToList();
			foreach (int disabledInd in DataSource.DisabledRowIndices)
			{
				DisableIndex(disabledInd, true, false);
			}
			UpdateDisabledCount(false);
		}

		public void PlotData()
		{
			if (DataSource != null)
			{
				// The maximum window is the whole record span, never below the minimum, rounded up
				// to even: 101 records give 100, 32 give 31 then 32, and 20 give 30.
				if (DataPointDisplaySizeMinimum > DataSource.NumberRecords - 1)
				{
					DataPointDisplaySizeMaximum = DataPointDisplaySizeMinimum;
				}
				else
				{
					DataPointDisplaySizeMaximum = DataSource.NumberRecords - 1;
				}
				if (DataPointDisplaySizeMaximum % 2 != 0)
				{
					DataPointDisplaySizeMaximum++;
				}
				// The view starts fully zoomed out.
				DataPointDisplaySize = DataPointDisplaySizeMaximum;

				// Signal Plot
				chartSignal.Series.Clear();

				Series series = new Series("Signal");
				series.ChartType = SeriesChartType.Column;
				series.CustomProperties = "PointWidth=1";
				series.Color = ColorEnabled;
				// The mouse and selection handlers convert X axis values straight into record
				// indices and DisableIndex addresses Points[i] by position, so point order must
				// follow record order.
				series.Points.DataBindXY(DataSource.X_Index, DataSource.SignalLevels);
				chartSignal.Series.Add(series);

				chartSignal.ChartAreas[0].AxisY.Minimum = 0;
				chartSignal.ChartAreas[0].AxisY.Maximum = 100;

				// Quality Plot
				chartQuality.Series.Clear();

				Series series2 = new Series("Quality");
				series2.ChartType = SeriesChartType.Column;
				series2.CustomProperties = "PointWidth=1";
				series2.Color = ColorEnabled;
				series2.Points.DataBindXY(DataSource.X_Index, DataSource.QualityLevels);
				chartQuality.Series.Add(series2);

				chartQuality.ChartAreas[0].AxisY.Minimum = 0;
				chartQuality.ChartAreas[0].AxisY.Maximum = 100;

				// Other Updates
				UpdateCurrent(0);
				SetChartXAxisScales(0);
				// Plotting is not an edit, so no change event is raised.
				UpdateDisabledCount(false);
			}
		}

		/// <summary>
		/// Disposes both charts and every child control and nulls the charts, so the control cannot
		/// be plotted or used again afterwards.
		/// </summary>
		public void Release()
		{
			// Signal Plot
			for (int i = 0; i < chartSignal.Series.Count; i++)
			{
				chartSignal.Series[i].Points.Clear();
				chartSignal.Series[i].Points.Dispose();
				chartSignal.Series[i].Dispose();
			}
			chartSignal.Series.Clear();
			chartSignal.Dispose();
			chartSignal = null;

			// Quality Plot
			for (int i = 0; i < chartQuality.Series.Count; i++)
			{
				chartQuality.Series[i].Points.Clear();
				chartQuality.Series[i].Points.Dispose();
				chartQuality.Series[i].Dispose();
			}
			chartQuality.Series.Clear();
			chartQuality.Dispose();
			chartQuality = null;

			// Other
			PreviousDisabledRowIndices.Clear();
			PreviousDisabledRowIndices = null;
			HoveredChart = null;

			// Disposing a child removes it from Controls, so the loop walks backwards to keep the
			// remaining indices valid.
			for (int i = this.Controls.Count - 1; i >= 0; i--)
			{
				this.Controls[i].Dispose();
			}
			this.Controls.Clear();
		}

		/// <summary>
		/// index must be a valid record. The window is moved before the strip line is placed,
		/// because strip offsets are measured from the axis minimum.
		/// </summary>
		public void UpdateCurrent(int index)
		{
			if (DataSource != null)
			{
				CurrentPositionIndex = index;
				SetChartXAxisScales(index);
				CurrentTimeStripLine(index);

				lblCurDate.Text = "Date: " + DataSource.Times[index].ToString("MM/dd/yyyy"); ;
				lblCurTime.Text = "Time: " + DataSource.Times[index].ToString("HH:mm:ss.fff"); ;
				lblCurSig.Text = "Signal Level: " + DataSource.SignalLevels[index].ToString();
				lblCurQual.Text = "Quality: " + DataSource.QualityLevels[index].ToString();

				// Re-runs the hover update so the marker line and labels are recomputed against
				// the new axis minimum.
				if (gbMarker.Visible)
				{
					ChartSignalQuality_MouseMove(HoveredChart, HoveredMousePos);
				}
			}
		}

		#region Event Handlers

		private void BtnDisableAll_Click(object sender, EventArgs e)
		{
			PreviousDisabledRowIndices = DataSource.DisabledRowIndices.ToList();

			chartSignal.SuspendLayout();
			chartQuality.SuspendLayout();

			// Only records not yet disabled are recoloured; afterwards the list is replaced by
			// every X_Index value.
			int[] inInd = DataSource.X_Index.ToList().Except(DataSource.DisabledRowIndices).ToArray();
			foreach (int ind in inInd)
			{
				DisableIndex(ind, true, false);
			}
            
			chartSignal.ResumeLayout();
			chartQuality.ResumeLayout();

			DataSource.DisabledRowIndices = DataSource.X_Index.ToList();
			UpdateDisabledCount();
		}
		private void BtnEnable_Click(object sender, EventArgs e)
		{
			PreviousDisabledRowIndices = DataSource.DisabledRowIndices.ToList();

			chartSignal.SuspendLayout();
			chartQuality.SuspendLayout();

			foreach (int ind in DataSource.DisabledRowIndices)
			{
				EnableIndex(ind, true, false);
			}

			chartSignal.ResumeLayout();
			chartQuality.ResumeLayout();

			DataSource.DisabledRowIndices.Clear();
			UpdateDisabledCount();
		}
		private void BtnFilter_Click(object sender, EventArgs e)
		{
			disabledFilterContainer.Show(btnDisableSig);
		}
		/// <summary>
		/// Swapping the lists rather than discarding the snapshot lets Undo toggle between the last
		/// two states.
		/// </summary>
		private void BtnUndo_Click(object sender, EventArgs e)
		{
			List<int> temporary = DataSource.DisabledRowIndices.ToList();

			DataSource.DisabledRowIndices = PreviousDisabledRowIndices.ToList();
			PreviousDisabledRowIndices = temporary;

			chartSignal.SuspendLayout();
			chartQuality.SuspendLayout();

			// The two states can differ anywhere, so every record is recoloured from the restored
			// list.
			for (int i = 0; i < DataSource.NumberRecords; i++)
			{
				if (DataSource.DisabledRowIndices.Contains(i))
				{
					DisableIndex(i, true, false);
				}
				else
				{
					EnableIndex(i, true, false);
				}
			}

			chartSignal.ResumeLayout();
			chartQuality.ResumeLayout();

			UpdateDisabledCount();
		}
		private void ChangeZoomPercent(double percent)
		{
			// percent 0 gives the minimum window and 1 gives the maximum. With a minimum of 30 and
			// a maximum of 100, 0.25 gives 30 + 17 = 47, which is then rounded up to 48.
			DataPointDisplaySize = DataPointDisplaySizeMinimum + (int)(percent * (DataPointDisplaySizeMaximum - DataPointDisplaySizeMinimum));
			if (DataPointDisplaySize % 2 != 0)
			{
				DataPointDisplaySize++;
			}
			SetChartXAxisScales(CurrentPositionIndex);
			CurrentTimeStripLine(CurrentPositionIndex);
		}
		private void ChartQuality_SelectionRangeChanging(object sender, CursorEventArgs e)
		{
			// Mirrors the selection being dragged onto the other chart, rounded to whole records.
			chartSignal.ChartAreas[0].CursorX.SelectionStart = (int)Math.Round(e.NewSelectionStart);
			chartSignal.ChartAreas[0].CursorX.SelectionEnd = (int)Math.Round(e.NewSelectionEnd);
		}
		private void ChartSignal_SelectionRangeChanging(object sender, CursorEventArgs e)
		{
			chartQuality.ChartAreas[0].CursorX.SelectionStart = (int)Math.Round(e.NewSelectionStart);
			chartQuality.ChartAreas[0].CursorX.SelectionEnd = (int)Math.Round(e.NewSelectionEnd);
		}
		private void ChartSignalQuality_MouseDown(object sender, MouseEventArgs e)
		{
			Chart chart = sender as Chart;
			if (chart != null)
			{
				int hoveredInd = (int)Math.Round(chart.ChartAreas[0].AxisX.PixelPositionToValue(e.X),0);
				if (hoveredInd < 0)
					return;
				if (hoveredInd >= DataSource.NumberRecords)
					return;

				// Tints the selection by the state of the pressed record: pink when the drag will
				// disable, light blue when it will enable. This matches SelectionRangeChanged,
				// where the record at the selection start decides.
				if (!DataSource.DisabledRowIndices.Contains(hoveredInd))
				{
					chartSignal.ChartAreas[0].CursorX.SelectionColor = Color.FromArgb(255, 206, 231);
					chartQuality.ChartAreas[0].CursorX.SelectionColor = Color.FromArgb(255, 206, 231);
				}
				else
				{
					chartSignal.ChartAreas[0].CursorX.SelectionColor = Color.FromArgb(168, 228, 255);
					chartQuality.ChartAreas[0].CursorX.SelectionColor = Color.FromArgb(168, 228, 255);
				}
			}
		}
		private void ChartSignalQuality_MouseEnter(object sender, EventArgs e)
		{
			gbMarker.Visible = true;
		}
		private void ChartSignalQuality_MouseLeave(object sender, EventArgs e)
		{
			if (DataSource != null)
				HoveredTimeStripLine(DataSource.X_Index[DataSource.NumberRecords - 1] + 5);
			gbMarker.Visible = false;
		}
		private void ChartSignalQuality_MouseMove(object sender, MouseEventArgs e)
		{
			// Exceptions raised while updating the marker are discarded, so a hover refresh never
			// interrupts the caller.
			try
			{
				HoveredChart = sender as Chart;
				if (HoveredChart != null)
				{
					HoveredMousePos = e;
					int hoveredInd = (int)Math.Round(HoveredChart.ChartAreas[0].AxisX.PixelPositionToValue(HoveredMousePos.X),0);
					if (hoveredInd < 0)
					{
						hoveredInd = 0;
					}
					else if (hoveredInd >= DataSource.NumberRecords)
					{
						// Positions past the end snap to the last record's X value; positions
						// before the start snap to 0.
						hoveredInd = DataSource.X_Index[DataSource.NumberRecords - 1];
					}
					HoveredTimeStripLine(hoveredInd);

					lblMkrDate.Text = "Date: " + DataSource.Times[hoveredInd].ToString("MM/dd/yyyy");
					lblMkrTime.Text = "Time: " + DataSource.Times[hoveredInd].ToString("HH:mm:ss.fff");
					lblMkrSig.Text = "Signal Level: " + DataSource.SignalLevels[hoveredInd].ToString();
					lblMkrQual.Text = "Quality: " + DataSource.QualityLevels[hoveredInd].ToString();
				}
			} catch { }
		}
		private void ChartSignalQuality_SelectionRangeChanged(object sender, CursorEventArgs e)
		{
			Chart chart = sender as Chart;
			if (chart != null)
			{
				int start = (int)Math.Round(chart.ChartAreas[0].CursorX.SelectionStart);
				int end = (int)Math.Round(chart.ChartAreas[0].CursorX.SelectionEnd);
				// The state of the record where the drag began decides the action, and it is read
				// before start and end are put in order.
				bool setDisabled = !DataSource.DisabledRowIndices.Contains(start);

				if (start > end)
				{
					int tempInd = start;
					start = end;
					end = tempInd;
				}

				// The visible window can extend past the last record, so the range is clamped.
				if (end > DataSource.NumberRecords - 1)
				{
					end = DataSource.NumberRecords - 1;
				}

				PreviousDisabledRowIndices = DataSource.DisabledRowIndices.ToList();
				// DisableIndex and EnableIndex are called with preChecked false, so records
				// already in the target state are skipped and the list gains no duplicates.
				for (int ind = start; ind <= end; ind++)
				{ 
					if (setDisabled)
					{
						DisableIndex(ind, false);
					} else
					{
						EnableIndex(ind, false);
					}
				}

				// -1 clears the visible selection on both charts.
				chartSignal.ChartAreas[0].CursorX.SelectionStart = -1;
				chartSignal.ChartAreas[0].CursorX.SelectionEnd = -1;
				chartQuality.ChartAreas[0].CursorX.SelectionStart = -1;
				chartQuality.ChartAreas[0].CursorX.SelectionEnd = -1;

				UpdateDisabledCount();
			}
		}
		private void CurrentTimeStripLine(int x)
		{
			// Offsets are counted from the axis minimum, and the 0.1 centres the 0.2-wide strip on
			// x. With a minimum of 40 and x = 55, the offset is 14.9 and the strip spans 54.9 to
			// 55.1. An interval of double.MaxValue draws the strip only once.
			double offset = x - chartSignal.ChartAreas[0].AxisX.Minimum - 0.1;
			StripLine stripLineS = chartSignal.ChartAreas[0].AxisX.StripLines[0];
			stripLineS.Interval = double.MaxValue;
			stripLineS.IntervalOffset = offset;

			StripLine stripLineQ = chartQuality.ChartAreas[0].AxisX.StripLines[0];
			stripLineQ.Interval = double.MaxValue;
			stripLineQ.IntervalOffset = offset;
		}
		private void DisableFilter_Input(object sender, DisableFilterEventArgs e)
		{
			disabledFilterContainer.Hide();
			// Ignore means the popup was dismissed without applying anything.
			if (!e.Ignore)
			{
				int minInd = 0;
				int maxInd = DataSource.NumberRecords - 1;

				if (!e.ApplyToAll)
				{
					// Without ApplyToAll, only the visible window is scanned, clamped to the last
					// record because the window can run past it.
					minInd = (int)Math.Round(chartSignal.ChartAreas[0].AxisX.Minimum);
					maxInd = (int)Math.Round(chartSignal.ChartAreas[0].AxisX.Maximum);
					if (maxInd > DataSource.NumberRecords - 1)
					{
						maxInd = DataSource.NumberRecords - 1;
					}
				}

				chartSignal.SuspendLayout();
				chartQuality.SuspendLayout();

				PreviousDisabledRowIndices = DataSource.DisabledRowIndices.ToList();
				// Without Append, all prior disabled records are re-enabled and the list emptied,
				// so the matches below replace the old set rather than adding to it.
				if (!e.Append)
				{
					foreach (int ind in DataSource.DisabledRowIndices)
					{
						EnableIndex(ind, true, false);
					}
					DataSource.DisabledRowIndices.Clear();
				}

				for (int ind = minInd; ind <= maxInd; ind++)
				{
					// All four bounds are inclusive, and a record must fall within both the signal
					// range and the quality range.
					if (DataSource.SignalLevels[ind] >= e.SignalMin && DataSource.SignalLevels[ind] <= e.SignalMax
					 && DataSource.QualityLevels[ind] >= e.QualityMin && DataSource.QualityLevels[ind] <= e.QualityMax)
					{
						if (e.Disable)
						{
							// When not appending, the list was just emptied, so the membership
							// test can be skipped.
							DisableIndex(ind, !e.Append);
						} else
						{
							EnableIndex(ind, !e.Append);
						} 
					}
				}

				chartSignal.ResumeLayout();
				chartQuality.ResumeLayout();

				UpdateDisabledCount();
			}
		}

		#endregion

		#region Helper Functions

		private void DisableIndex(int i, bool preChecked, bool modifyList)
		{
			// preChecked skips the membership test when the caller knows the record is not yet
			// disabled. modifyList false only recolours, leaving the list to the caller.
			if (preChecked || !DataSource.DisabledRowIndices.Contains(i))
			{
				if (modifyList)
				{
					DataSource.DisabledRowIndices.Add(i);
				}
				chartSignal.Series[0].Points[i].Color = ColorDisabled;
				chartQuality.Series[0].Points[i].Color = ColorDisabled;
			}
		}

		private void DisableIndex(int i, bool preChecked)
		{
			DisableIndex(i, preChecked, true);
		}

		private void EnableIndex(int i, bool preChecked, bool modifyList)
		{ 
			// Same contract as DisableIndex, mirrored: preChecked skips the test for membership in
			// the list.
			if (preChecked || DataSource.DisabledRowIndices.Contains(i))
			{
				if (modifyList)
				{
					DataSource.DisabledRowIndices.Remove(i);
				}
				chartSignal.Series[0].Points[i].Color = ColorEnabled;
				chartQuality.Series[0].Points[i].Color = ColorEnabled;
			}
		}

		private void EnableIndex(int i, bool preChecked)
		{
			EnableIndex(i, preChecked, true);
		}

		private void HoveredTimeStripLine(int x)
		{
			double offset = x - chartSignal.ChartAreas[0].AxisX.Minimum - 0.1;
			// Same offset arithmetic as CurrentTimeStripLine, but it moves the second strip line,
			// the hovered marker.
			StripLine stripLineS = chartSignal.ChartAreas[0].AxisX.StripLines[1];
			stripLineS.Interval = double.MaxValue;
			stripLineS.IntervalOffset = offset;

			StripLine stripLineQ = chartQuality.ChartAreas[0].AxisX.StripLines[1];
			stripLineQ.Interval = double.MaxValue;
			stripLineQ.IntervalOffset = offset;
		}

		private void SetChartXAxisScales(int current)
		{
			// The window is centred on current and shifted when it would cross an end. For a size
			// of 30 and 100 records: current 5 gives 0 to 30, and current 90 gives 69 to 99. For
			// 20 records, the window is 0 to 30 and extends past the last record.
			int min = current - DataPointDisplaySize / 2;
			int max = current + DataPointDisplaySize / 2;
			if (min < 0)
			{
				min = 0;
				max = DataPointDisplaySize;
			}
			else if (max > DataSource.NumberRecords - 1)
			{
				min = DataSource.NumberRecords - 1 - DataPointDisplaySize;
				if (min >= 0)
				{
					max = DataSource.NumberRecords - 1;
				}
				else
				{
					min = 0;
					max = DataPointDisplaySize;
				}
			}

			chartSignal.SuspendLayout();
			chartQuality.SuspendLayout();

			chartSignal.ChartAreas[0].AxisX.Minimum = min;
			chartSignal.ChartAreas[0].AxisX.Maximum = max;
			chartQuality.ChartAreas[0].AxisX.Minimum = min;
			chartQuality.ChartAreas[0].AxisX.Maximum = max;

			chartSignal.ResumeLayout();
			chartQuality.ResumeLayout();
		}

		private void TbZoom_ValueChanged(object sender, EventArgs e)
		{
			// A slider value of 100 gives percent 0, the narrowest window, while 0 gives the full
			// span.
			ChangeZoomPercent((100 - tbZoom.Value) / 100.0);
		}

		private void UpdateDisabledCount(bool popEvent)
		{
			// popEvent true raises DataSource's change notification; loading and plotting pass
			// false to avoid it.
			lblDisabled.Text = "Disabled Records: " + DataSource.DisabledRowIndices.Count().ToString() + " / " +
				    DataSource.NumberRecords.ToString()  + " Total Records";
			if (popEvent)
			{
				DataSource.PopDisabledIndiciesChangedEvent();
			}
		}
		private void UpdateDisabledCount()
		{
			UpdateDisabledCount(true);
		}

		#endregion


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ChartArea chartArea1 = new ChartArea();
			StripLine stripLine1 = new StripLine();
			StripLine stripLine2 = new StripLine();
			Series series1 = new Series();
			ChartArea chartArea2 = new ChartArea();
			StripLine stripLine3 = new StripLine();
			StripLine stripLine4 = new StripLine();
			Series series2 = new Series();
			this.chartSignal = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.chartQuality = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.btnDisableAll = new GARMETIX.Spectrum.UI.NFCButton();
			this.btnDisableSig = new GARMETIX.Spectrum.UI.NFCButton();
			this.btnEnable = new GARMETIX.Spectrum.UI.NFCButton();
			this.btnUndo = new GARMETIX.Spectrum.UI.NFCButton();
			this.lblDisabled = new System.Windows.Forms.Label();
			this.gbDisable = new System.Windows.Forms.GroupBox();
			this.gbCurrent = new System.Windows.Forms.GroupBox();
			this.lblCurQual = new System.Windows.Forms.Label();
			this.lblCurSig = new System.Windows.Forms.Label();
			this.lblCurTime = new System.Windows.Forms.Label();
			this.lblCurDate = new System.Windows.Forms.Label();
			this.gbMarker = new System.Windows.Forms.GroupBox();
			this.lblMkrQual = new System.Windows.Forms.Label();
			this.lblMkrSig = new System.Windows.Forms.Label();
			this.lblMkrTime = new System.Windows.Forms.Label();
			this.lblMkrDate = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbZoom = new System.Windows.Forms.TrackBar();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.chartSignal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartQuality)).BeginInit();
			this.gbDisable.SuspendLayout();
			this.gbCurrent.SuspendLayout();
			this.gbMarker.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbZoom)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chartSignal
			// 
			this.chartSignal.BackColor = System.Drawing.SystemColors.Control;
			chartArea1.AxisX.LabelStyle.Enabled = false;
			chartArea1.AxisX.MajorGrid.Enabled = false;
			chartArea1.AxisX.MajorTickMark.Enabled = false;
			chartArea1.AxisX.ScaleView.Zoomable = false;
			stripLine1.BackColor = System.Drawing.Color.Red;
			stripLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			stripLine1.ForeColor = System.Drawing.Color.Red;
			stripLine1.StripWidth = 0.2D;
			stripLine2.BackColor = System.Drawing.Color.DarkBlue;
			stripLine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			stripLine2.ForeColor = System.Drawing.Color.DarkBlue;
			stripLine2.StripWidth = 0.2D;
			chartArea1.AxisX.StripLines.Add(stripLine1);
			chartArea1.AxisX.StripLines.Add(stripLine2);
			chartArea1.AxisY.LabelStyle.Interval = 50D;
			chartArea1.AxisY.MajorGrid.Interval = 25D;
			chartArea1.AxisY.MajorTickMark.Enabled = false;
			chartArea1.AxisY.ScaleView.Zoomable = false;
			chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			chartArea1.CursorX.IsUserEnabled = true;
			chartArea1.CursorX.IsUserSelectionEnabled = true;
			chartArea1.CursorX.LineWidth = 0;
			chartArea1.CursorX.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(228)))), ((int)(((byte)(252)))));
			chartArea1.Name = "ChartArea1";
			chartArea1.Position.Auto = false;
			chartArea1.Position.Height = 100F;
			chartArea1.Position.Width = 100F;
			this.chartSignal.ChartAreas.Add(chartArea1);
			this.chartSignal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartSignal.Location = new System.Drawing.Point(3, 16);
			this.chartSignal.Name = "chartSignal";
			series1.ChartArea = "ChartArea1";
			series1.Name = "Series1";
			this.chartSignal.Series.Add(series1);
			this.chartSignal.Size = new System.Drawing.Size(546, 90);
			this.chartSignal.TabIndex = 0;
			this.chartSignal.Text = "chart1";
			this.chartSignal.SelectionRangeChanging += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.ChartSignal_SelectionRangeChanging);
			this.chartSignal.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.ChartSignalQuality_SelectionRangeChanged);
			this.chartSignal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChartSignalQuality_MouseDown);
			this.chartSignal.MouseEnter += new System.EventHandler(this.ChartSignalQuality_MouseEnter);
			this.chartSignal.MouseLeave += new System.EventHandler(this.ChartSignalQuality_MouseLeave);
			this.chartSignal.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChartSignalQuality_MouseMove);
			// 
			// chartQuality
			// 
			this.chartQuality.BackColor = System.Drawing.SystemColors.Control;
			chartArea2.AxisX.LabelStyle.Enabled = false;
			chartArea2.AxisX.MajorGrid.Enabled = false;
			chartArea2.AxisX.MajorTickMark.Enabled = false;
			chartArea2.AxisX.ScaleView.Zoomable = false;
			stripLine3.BackColor = System.Drawing.Color.Red;
			stripLine3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			stripLine3.ForeColor = System.Drawing.Color.Red;
			stripLine3.StripWidth = 0.2D;
			stripLine4.BackColor = System.Drawing.Color.DarkBlue;
			stripLine4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			stripLine4.ForeColor = System.Drawing.Color.DarkBlue;
			stripLine4.StripWidth = 0.2D;
			chartArea2.AxisX.StripLines.Add(stripLine3);
			chartArea2.AxisX.StripLines.Add(stripLine4);
			chartArea2.AxisY.LabelStyle.Interval = 50D;
			chartArea2.AxisY.MajorGrid.Interval = 25D;
			chartArea2.AxisY.MajorTickMark.Enabled = false;
			chartArea2.AxisY.ScaleView.Zoomable = false;
			chartArea2.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			chartArea2.CursorX.IsUserEnabled = true;
			chartArea2.CursorX.IsUserSelectionEnabled = true;
			chartArea2.CursorX.LineWidth = 0;
			chartArea2.CursorX.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(228)))), ((int)(((byte)(252)))));
			chartArea2.Name = "ChartArea1";
			chartArea2.Position.Auto = false;
			chartArea2.Position.Height = 100F;
			chartArea2.Position.Width = 100F;
			this.chartQuality.ChartAreas.Add(chartArea2);
			this.chartQuality.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartQuality.Location = new System.Drawing.Point(3, 16);
			this.chartQuality.Name = "chartQuality";
			series2.ChartArea = "ChartArea1";
			series2.Name = "Series1";
			this.chartQuality.Series.Add(series2);
			this.chartQuality.Size = new System.Drawing.Size(546, 91);
			this.chartQuality.TabIndex = 1;
			this.chartQuality.Text = "chart2";
			this.chartQuality.SelectionRangeChanging += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.ChartQuality_SelectionRangeChanging);
			this.chartQuality.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.ChartSignalQuality_SelectionRangeChanged);
			this.chartQuality.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChartSignalQuality_MouseDown);
			this.chartQuality.MouseEnter += new System.EventHandler(this.ChartSignalQuality_MouseEnter);
			this.chartQuality.MouseLeave += new System.EventHandler(this.ChartSignalQuality_MouseLeave);
			this.chartQuality.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChartSignalQuality_MouseMove);
			// 
			// btnDisableAll
			// 
			this.btnDisableAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnDisableAll.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnDisableAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
			this.btnDisableAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDisableAll.ForeColor = System.Drawing.Color.Black;
			this.btnDisableAll.Location = new System.Drawing.Point(5, 21);
			this.btnDisableAll.Margin = new System.Windows.Forms.Padding(0);
			this.btnDisableAll.Name = "btnDisableAll";
			this.btnDisableAll.Size = new System.Drawing.Size(74, 41);
			this.btnDisableAll.TabIndex = 8;
			this.btnDisableAll.Text = "Disable All";
			this.btnDisableAll.UseVisualStyleBackColor = false;
			this.btnDisableAll.Click += new System.EventHandler(this.BtnDisableAll_Click);
			// 
			// btnDisableSig
			// 
			this.btnDisableSig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnDisableSig.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnDisableSig.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
			this.btnDisableSig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDisableSig.ForeColor = System.Drawing.Color.Black;
			this.btnDisableSig.Location = new System.Drawing.Point(242, 21);
			this.btnDisableSig.Margin = new System.Windows.Forms.Padding(0);
			this.btnDisableSig.Name = "btnDisableSig";
			this.btnDisableSig.Size = new System.Drawing.Size(74, 41);
			this.btnDisableSig.TabIndex = 9;
			this.btnDisableSig.Text = "Filter";
			this.btnDisableSig.UseVisualStyleBackColor = false;
			this.btnDisableSig.Click += new System.EventHandler(this.BtnFilter_Click);
			// 
			// btnEnable
			// 
			this.btnEnable.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnEnable.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnEnable.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
			this.btnEnable.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnEnable.ForeColor = System.Drawing.Color.Black;
			this.btnEnable.Location = new System.Drawing.Point(84, 21);
			this.btnEnable.Margin = new System.Windows.Forms.Padding(0);
			this.btnEnable.Name = "btnEnable";
			this.btnEnable.Size = new System.Drawing.Size(74, 41);
			this.btnEnable.TabIndex = 11;
			this.btnEnable.Text = "Enable All";
			this.btnEnable.UseVisualStyleBackColor = false;
			this.btnEnable.Click += new System.EventHandler(this.BtnEnable_Click);
			// 
			// btnUndo
			// 
			this.btnUndo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.btnUndo.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnUndo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
			this.btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnUndo.ForeColor = System.Drawing.Color.Black;
			this.btnUndo.Location = new System.Drawing.Point(163, 21);
			this.btnUndo.Margin = new System.Windows.Forms.Padding(0);
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Size = new System.Drawing.Size(74, 41);
			this.btnUndo.TabIndex = 12;
			this.btnUndo.Text = "Undo Last";
			this.btnUndo.UseVisualStyleBackColor = false;
			this.btnUndo.Click += new System.EventHandler(this.BtnUndo_Click);
			// 
			// lblDisabled
			// 
			this.lblDisabled.ForeColor = System.Drawing.Color.Black;
			this.lblDisabled.Location = new System.Drawing.Point(6, 65);
			this.lblDisabled.Name = "lblDisabled";
			this.lblDisabled.Size = new System.Drawing.Size(310, 17);
			this.lblDisabled.TabIndex = 13;
			this.lblDisabled.Text = "Disabled: 0/0";
			this.lblDisabled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// gbDisable
			// 
			this.gbDisable.Controls.Add(this.btnDisableAll);
			this.gbDisable.Controls.Add(this.lblDisabled);
			this.gbDisable.Controls.Add(this.btnDisableSig);
			this.gbDisable.Controls.Add(this.btnUndo);
			this.gbDisable.Controls.Add(this.btnEnable);
			this.gbDisable.Location = new System.Drawing.Point(3, 1);
			this.gbDisable.Name = "gbDisable";
			this.gbDisable.Size = new System.Drawing.Size(321, 88);
			this.gbDisable.TabIndex = 14;
			this.gbDisable.TabStop = false;
			this.gbDisable.Text = "Disabling Records";
			// 
			// gbCurrent
			// 
			this.gbCurrent.Controls.Add(this.lblCurQual);
			this.gbCurrent.Controls.Add(this.lblCurSig);
			this.gbCurrent.Controls.Add(this.lblCurTime);
			this.gbCurrent.Controls.Add(this.lblCurDate);
			this.gbCurrent.Location = new System.Drawing.Point(327, 1);
			this.gbCurrent.Name = "gbCurrent";
			this.gbCurrent.Size = new System.Drawing.Size(125, 88);
			this.gbCurrent.TabIndex = 15;
			this.gbCurrent.TabStop = false;
			this.gbCurrent.Text = "Current Position";
			// 
			// lblCurQual
			// 
			this.lblCurQual.ForeColor = System.Drawing.Color.Black;
			this.lblCurQual.Location = new System.Drawing.Point(6, 68);
			this.lblCurQual.Name = "lblCurQual";
			this.lblCurQual.Size = new System.Drawing.Size(112, 17);
			this.lblCurQual.TabIndex = 19;
			this.lblCurQual.Text = "Quality Level: 000";
			this.lblCurQual.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCurSig
			// 
			this.lblCurSig.ForeColor = System.Drawing.Color.Black;
			this.lblCurSig.Location = new System.Drawing.Point(6, 51);
			this.lblCurSig.Name = "lblCurSig";
			this.lblCurSig.Size = new System.Drawing.Size(112, 17);
			this.lblCurSig.TabIndex = 18;
			this.lblCurSig.Text = "Signal Level: 000";
			this.lblCurSig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCurTime
			// 
			this.lblCurTime.ForeColor = System.Drawing.Color.Black;
			this.lblCurTime.Location = new System.Drawing.Point(6, 34);
			this.lblCurTime.Name = "lblCurTime";
			this.lblCurTime.Size = new System.Drawing.Size(112, 17);
			this.lblCurTime.TabIndex = 17;
			this.lblCurTime.Text = "Time: 00:00:00.000";
			this.lblCurTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCurDate
			// 
			this.lblCurDate.ForeColor = System.Drawing.Color.Black;
			this.lblCurDate.Location = new System.Drawing.Point(6, 17);
			this.lblCurDate.Name = "lblCurDate";
			this.lblCurDate.Size = new System.Drawing.Size(112, 17);
			this.lblCurDate.TabIndex = 16;
			this.lblCurDate.Text = "Date: 00/00/0000";
			this.lblCurDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbMarker
			// 
			this.gbMarker.Controls.Add(this.lblMkrQual);
			this.gbMarker.Controls.Add(this.lblMkrSig);
			this.gbMarker.Controls.Add(this.lblMkrTime);
			this.gbMarker.Controls.Add(this.lblMkrDate);
			this.gbMarker.Location = new System.Drawing.Point(455, 1);
			this.gbMarker.Name = "gbMarker";
			this.gbMarker.Size = new System.Drawing.Size(125, 88);
			this.gbMarker.TabIndex = 20;
			this.gbMarker.TabStop = false;
			this.gbMarker.Text = "Marker Position";
			this.gbMarker.Visible = false;
			// 
			// lblMkrQual
			// 
			this.lblMkrQual.ForeColor = System.Drawing.Color.Black;
			this.lblMkrQual.Location = new System.Drawing.Point(6, 68);
			this.lblMkrQual.Name = "lblMkrQual";
			this.lblMkrQual.Size = new System.Drawing.Size(112, 17);
			this.lblMkrQual.TabIndex = 19;
			this.lblMkrQual.Text = "Quality Level: 000";
			this.lblMkrQual.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMkrSig
			// 
			this.lblMkrSig.ForeColor = System.Drawing.Color.Black;
			this.lblMkrSig.Location = new System.Drawing.Point(6, 51);
			this.lblMkrSig.Name = "lblMkrSig";
			this.lblMkrSig.Size = new System.Drawing.Size(112, 17);
			this.lblMkrSig.TabIndex = 18;
			this.lblMkrSig.Text = "Signal Level: 000";
			this.lblMkrSig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMkrTime
			// 
			this.lblMkrTime.ForeColor = System.Drawing.Color.Black;
			this.lblMkrTime.Location = new System.Drawing.Point(6, 34);
			this.lblMkrTime.Name = "lblMkrTime";
			this.lblMkrTime.Size = new System.Drawing.Size(112, 17);
			this.lblMkrTime.TabIndex = 17;
			this.lblMkrTime.Text = "Time: 00:00:00.000";
			this.lblMkrTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMkrDate
			// 
			this.lblMkrDate.ForeColor = System.Drawing.Color.Black;
			this.lblMkrDate.Location = new System.Drawing.Point(6, 17);
			this.lblMkrDate.Name = "lblMkrDate";
			this.lblMkrDate.Size = new System.Drawing.Size(112, 17);
			this.lblMkrDate.TabIndex = 16;
			this.lblMkrDate.Text = "Date: 00/00/0000";
			this.lblMkrDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.chartSignal);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox4.Location = new System.Drawing.Point(3, 3);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(552, 109);
			this.groupBox4.TabIndex = 21;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Signal Level Over Time";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.chartQuality);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox5.Location = new System.Drawing.Point(3, 118);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(552, 110);
			this.groupBox5.TabIndex = 22;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Quality Level Over Time";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 54F));
			this.tableLayoutPanel1.Controls.Add(this.groupBox4, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBox5, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 91);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(612, 231);
			this.tableLayoutPanel1.TabIndex = 23;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbZoom);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(561, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(13, 3, 3, 3);
			this.tableLayoutPanel1.SetRowSpan(this.groupBox1, 2);
			this.groupBox1.Size = new System.Drawing.Size(48, 225);
			this.groupBox1.TabIndex = 23;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Zoom";
			// 
			// tbZoom
			// 
			this.tbZoom.AutoSize = false;
			this.tbZoom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbZoom.Location = new System.Drawing.Point(13, 16);
			this.tbZoom.Margin = new System.Windows.Forms.Padding(0);
			this.tbZoom.Maximum = 100;
			this.tbZoom.Name = "tbZoom";
			this.tbZoom.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.tbZoom.Size = new System.Drawing.Size(32, 206);
			this.tbZoom.TabIndex = 8;
			this.tbZoom.TickStyle = System.Windows.Forms.TickStyle.None;
			this.tbZoom.ValueChanged += new System.EventHandler(this.TbZoom_ValueChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gbDisable);
			this.panel1.Controls.Add(this.gbCurrent);
			this.panel1.Controls.Add(this.gbMarker);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(612, 91);
			this.panel1.TabIndex = 24;
			// 
			// ZoomedDFView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.panel1);
			this.Name = "ZoomedDFView";
			this.Size = new System.Drawing.Size(612, 322);
			((System.ComponentModel.ISupportInitialize)(this.chartSignal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chartQuality)).EndInit();
			this.gbDisable.ResumeLayout(false);
			this.gbCurrent.ResumeLayout(false);
			this.gbMarker.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tbZoom)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}


}
