/*
 * Draws labelled vertical lines on a spectrum chart, one for each record of a search result set,
 * and lets a group of check boxes show or hide them. When a search completes, the data set is
 * stored and every button is checked and enabled. Plotting happens at once if the chart's window
 * handle exists; otherwise a flag defers it to the chart's HandleCreated event. Each plot first
 * clears the axis strip lines and then redraws only the frequencies inside the axis's current
 * range, so UpdateCALVEFENRecords has to be called again after the view changes.
 */
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    public class CALVEFENIndicators
    {
        private readonly NFCCheckedBox[] Buttons;
        /// <summary>
        /// Set when results arrive before the chart has a window handle; the HandleCreated handler
        /// consumes it.
        /// </summary>
        private bool _calvefenRecordsNeedPlot;
        private CALVEFENDataSet DataSet;
        private Chart SpectrumAnalyzer;

        public CALVEFENIndicators(Chart sa, params NFCCheckedBox[] buttons)
        {
            SpectrumAnalyzer = sa;
            Buttons = buttons;
            SpectrumAnalyzer.HandleCreated += SpectrumAnalyzer_HandleCreated;
            foreach (var b in Buttons)
                b.Click += cb_Click;
        }

        public bool CALVEFENDataAvailable { get { return DataSet != null; } }

        public bool CALVEFENRecordsVisible
        {
            // True if at least one button is checked; with no buttons it is false.
            get
            {
                foreach (CheckBox cb in Buttons)
                {
                    if (cb.Checked) return true;
                }
                return false;
            }
        }

        public void CALVEFENSearchComplete(CALVEFENDataSet dataSet)
        {
            foreach (var button in Buttons)
            {
                // Buttons are checked as well as enabled, so records are shown by default after
                // every search.
                button.Enabled = button.Checked = true;
            }
            DataSet = dataSet;
            if (SpectrumAnalyzer.IsHandleCreated)
            {
                PlotCALVEFENRecords();
                return;
            }
            _calvefenRecordsNeedPlot = true;
        }

        public void ClearCALVEFENRecords()
        {
            // Removes every strip line on the first axis of ChartArea1, including any that this
            // class did not add.
            SpectrumAnalyzer.ChartAreas["ChartArea1"].Axes[0].StripLines.Clear();
        }

        public void EraseCALVEFENDataSet()
        {
            ClearCALVEFENRecords();
            DataSet = null;
            foreach (var button in Buttons)
            {
                CheckBox b = button as CheckBox;
                b.Checked = b.Enabled = false;
            }
        }

        public void UpdateCALVEFENRecords()
        {
            if (CALVEFENRecordsVisible)
            {
                PlotCALVEFENRecords();
            }
        }

        private void cb_Click(object sender, EventArgs e)
        {
            // Any one button acts for the whole set: checking it replots all records, and
            // unchecking it clears them all, whatever the other buttons show.
            if ((sender as NFCCheckedBox).Checked)
            {
                PlotCALVEFENRecords();
                return;
            }
            ClearCALVEFENRecords();
        }

        private void PlotCALVEFENRecords()
        {
            if (CALVEFENDataAvailable)
            {
                ClearCALVEFENRecords();
                List<double> plotFreqs = new List<double>();
                double min = SpectrumAnalyzer.ChartAreas["ChartArea1"].Axes[0].Minimum, max = SpectrumAnalyzer.ChartAreas["ChartArea1"].Axes[0].Maximum;
                double width = 0.000001;
                for (int i = 0; i < DataSet.SiteTable.Count; i++)
                {
                    var f = Convert.ToDouble(DataSet.SiteTable[i].Frequency);
                    // Both bounds are exclusive, so a record exactly at the axis minimum or
                    // maximum is not drawn.
                    if (f > min && f < max)
                    {
                        // Interval at double.MaxValue keeps the strip from repeating, and the 1e-6
                        // width makes it a thin line. The offset is counted from the axis minimum:
                        // with min 100 and f 150.5 it is 50.5, and the label reads "150.500 FM".
                        StripLine stripline = new StripLine()
                        {
                            StripWidth = width,
                            Interval = double.MaxValue,
                            IntervalOffset = f - min,
                            Text = f.ToString("0.000") + " " + DataSet.SiteTable[i].Source,
                        };
                        stripline.Font = new Font(stripline.Font, FontStyle.Bold);
                        // Alpha 100 makes the line and its label partly transparent; GMF and any
                        // unlisted source share the default colour.
                        switch (DataSet.SiteTable[i].Source)
                        {
                            case "AM":
                                stripline.ForeColor = stripline.BackColor = Color.FromArgb(100, Color.Yellow);
                                break;
                            case "FM":
                                stripline.ForeColor = stripline.BackColor = Color.FromArgb(100, Color.Magenta);
                                break;
                            case "TV":
                                stripline.ForeColor = stripline.BackColor = Color.FromArgb(100, Color.Orange);
                                break;
                            case "GMF":
                            default:
                                stripline.ForeColor = stripline.BackColor = Color.FromArgb(100, Color.DeepSkyBlue);
                                break;
                        }
                        // Only the first record at a given frequency is drawn; later records at
                        // the same value are dropped, even when their source differs.
                        if (!plotFreqs.Contains(f))
                        {
                            plotFreqs.Add(f);
                            SpectrumAnalyzer.ChartAreas["ChartArea1"].Axes[0].StripLines.Add(stripline);
                        }
                    }
                }
            }
        }

        private void SpectrumAnalyzer_HandleCreated(object sender, EventArgs e)
        {
            if (_calvefenRecordsNeedPlot)
            {
                // The flag is cleared before plotting, so each deferred plot runs once.
                _calvefenRecordsNeedPlot = false;
                PlotCALVEFENRecords();
            }
        }
    }
    #region SpectrumScreenClasses
    /// <summary>
    /// Carries an error's level, type and message as public fields.
    /// </summary>
    public class ErrorEventArgs
    {
        public ErrorLevel Errorlevel;
        public ErrorType Errortype;
        public string Message;

        public ErrorEventArgs(ErrorLevel el, ErrorType et, string m)
        {
            Message = m;
            Errortype = et;
            Errorlevel = el;
        }
    }
    #endregion SpectrumScreenClasses
}
