/*
 * Shows one node's recorded coverage as a header with a title, a data-availability label, start
 * and stop timestamps and a range bar, with one child row per file stacked beneath it.
 * AddFileProgressSub widens the header's DateTime span and the bar's integer range to cover each
 * file, adds a docked child row and grows the control while expanded. Setting SliderTime moves the
 * bar's indicator, passes the value to every child row, and sets Active from whether the indicator
 * lies inside the integer range. Active relabels and recolours the control; the height is 59 for
 * the header plus 42 per child row when expanded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    public partial class M_FileProgress : UserControl
    {
        /// <summary>
        /// Child rows in the order added; their count sets the expanded height.
        /// </summary>
        public List<M_FileProgressSub> Subs = new List<M_FileProgressSub>();
        private bool _active = false;
        /// <summary>
        /// Start at the extremes so the first AddFileProgressSub comparison always replaces both;
        /// until then the labels keep the designer placeholder text.
        /// </summary>
        private DateTime _startTime = DateTime.MaxValue;
        private DateTime _stopTime = DateTime.MinValue;

        /// <summary>
        /// True until a file with a nonzero integer range arrives; that file sets the range
        /// outright instead of widening the -1..-1 set by the constructor.
        /// </summary>
        private bool NeedsInitialRangeSet = true;

        public M_FileProgress() 
            : this(0, "Description")
        {
        }

        /// <summary>
        /// Widens the bar's total bounds from the designer's 0..10 to -1..int.MaxValue before the
        /// range and indicator are set.
        /// </summary>
        public M_FileProgress(int id, string description)
        {
            InitializeComponent();
            this.trackBar.TotalMinimum = -1;
            this.trackBar.TotalMaximum = int.MaxValue;

            StartTimeInt = -1;
            StopTimeInt = -1;

            StartTimeInt = -1;
            StopTimeInt = -1;

            Title = $"Node {id}: {description}";
            SliderTime = 0;

            // SliderTime 0 lies outside the range -1..-1, so Active stays false and its setter
            // changes nothing; the label and grey background are therefore applied here directly.
            labelActive.Text = _active ? "Data Available" : "No Data Available";
            if (_active)
                this.BackColor = Color.FromKnownColor(KnownColor.White);
            else
                this.BackColor = Color.FromArgb(224, 224, 224);
        }

        public bool Active 
        { 
            get
            {
                return _active;
            }
            set
            {
                // Repaints only when the value actually changes.
                if(_active != value)
                {
                    _active = value;
                    labelActive.Text = _active ? "Data Available" : "No Data Available";
                    if (_active)
                        this.BackColor = Color.FromKnownColor(KnownColor.White);
                    else
                        this.BackColor = Color.FromArgb(224, 224, 224);
                }
                    
            }
        }

        public int SliderTime 
        { 
            set
            {
                trackBar.IndicatorValue = value;
                foreach (M_FileProgressSub sub in Subs)
                    sub.SliderTime = value;

                // Reads the value back from the bar. Example: with a range of 100..200, 150 makes
                // the control active and 250 makes it inactive.
                Active = trackBar.IndicatorValue >= trackBar.RangeMinimum && trackBar.IndicatorValue <= trackBar.RangeMaximum;
            } 
        }

        public DateTime StartTime 
        { 
            get
            { 
                return _startTime; 
            }
            set
            {
                _startTime = value;
                // Month/day/year followed by 24-hour time with milliseconds.
                labelStart.Text = _startTime.ToString("MM/dd/yyyy @ HH:mm:ss.fff");
            }
        }

        /// <summary>
        /// Backed directly by the bar's RangeMinimum, with no separate field; StopTimeInt maps to
        /// RangeMaximum in the same way.
        /// </summary>
        public int StartTimeInt
        {
            get
            {
                return trackBar.RangeMinimum;
            }
            set
            {
                trackBar.RangeMinimum = value;
            }
        }

        public DateTime StopTime 
        { 
            get
            {
                return _stopTime; 
            }
            set
            {
                _stopTime = value;
                labelStop.Text = _stopTime.ToString("MM/dd/yyyy @ HH:mm:ss.fff");
            }
        }

        public int StopTimeInt
        {
            get
            {
                return trackBar.RangeMaximum;
            }
            set
            {
                trackBar.RangeMaximum = value;
            }
        }

        public string Title
        {
            get
            {
                return labelTitle.Text;
            }
            set
            {
                labelTitle.Text = value;
            }
        }

        /// <summary>
        /// The DateTime span and the integer range are merged separately. A file whose startInt and
        /// stopInt are both 0 leaves the bar unchanged but still widens the DateTime span and still
        /// gets a row. Example: 100..200 sets the range, then 50..150 widens it to 50..200.
        /// </summary>
        public void AddFileProgressSub(string filename, DateTime start, DateTime stop, int startInt, int stopInt)
        {
            if (StartTime > start)
                StartTime = start;
            if (StopTime < stop)
                StopTime = stop;

            if (startInt != 0 || stopInt != 0)
            {
                if (NeedsInitialRangeSet)
                {
                    NeedsInitialRangeSet = false;
                    StartTimeInt = startInt;
                    StopTimeInt = stopInt;

                    StartTimeInt = startInt;
                    StopTimeInt = stopInt;
                }
                else
                {
                    if (StartTimeInt > startInt)
                        StartTimeInt = startInt;
                    if (StopTimeInt < stopInt)
                        StopTimeInt = stopInt;

                    if (StartTimeInt > startInt)
                        StartTimeInt = startInt;
                    if (StopTimeInt < stopInt)
                        StopTimeInt = stopInt;
                }
            }

            M_FileProgressSub sub = new M_FileProgressSub(filename, start, stop, startInt, stopInt);
            this.Controls.Add(sub);
            // Moving the new row to the front of the z-order makes it dock after the header and
            // the earlier rows, so it appears below them.
            sub.BringToFront();
            sub.Dock = DockStyle.Top;

            Subs.Add(sub);

            // While collapsed, the control stays 59 high and ModeChanged applies the full height
            // later. Example: 3 rows give 59 + 126 = 185.
            if (expandCollapse1.Mode == ExpandCollapseMode.Expanded)
                this.Height = 59 + (42 * Subs.Count);
        }

        /// <summary>
        /// Collapsing shrinks the control to the header height, which clips the child rows from
        /// view.
        /// </summary>
        private void ExpandCollapse1_ModeChanged(object sender, ExpandCollapseEventArgs e)
        {
            if (e.Mode == ExpandCollapseMode.Collapsed)
                this.Height = 59;
            else
                this.Height = 59 + (42 * Subs.Count);
        }
    }
}
