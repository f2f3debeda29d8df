/*
 * A playback timeline control keeps a time range in DateTime ticks, from StartTimeTicks to
 * EndTimeTicks, and maps it onto two track bars. The coarse bar spans the whole range in 100000
 * steps; the fine bar covers a two-minute window in milliseconds around a pivot point. Dragging
 * either bar updates the elapsed, remaining and clock labels, raises TicksPositionChanged and
 * PerformFullDataUpdate, and restarts a 500 ms timer whose tick sends one final forced update. The
 * buttons only raise PlaybackActionClick requests. The public Play, Pause, FastForward,
 * SkipToStart and SkipToEnd methods set the buttons' state and look. InitializeTiming sets the
 * range, so call it before the slider maps time.
 */
namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using Spectrum.UI;
    using System.Diagnostics.CodeAnalysis;
    using Playback.DataFile;

    /// <summary>
    /// Defines the <see cref="S_TimingControls" /> control.
    /// </summary>
    public class S_TimingControls : UserControl
    {
        #region Fields

        /// <summary>
        /// End of the playback range in ticks. Both Interpolate calls use EndTimeTicks -
        /// StartTimeTicks as the span.
        /// </summary>
        public long EndTimeTicks { get; set; }

        #endregion

        #region GPSRequired Property

        /// <summary>
        /// Sets a value indicating the GPSDataAvailable.
        /// </summary>
        public bool GPSDataAvailable
        {
            // Setter only. The panel is docked right, so width 0 hides the Skip Stops button and
            // 57 matches its designed width.
            set
            {
                if (value)
                {
                    panelSkipStops.Width = 57;
                }
                else
                {
                    panelSkipStops.Width = 0;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the position to load. The first argument says whether to hide the DF
        /// message, the second whether to force a hard search.
        /// </summary>
        public event PlaybackViewEventHandler PerformFullDataUpdate;
        public event PlaybackEventHandler PlaybackActionClick;
        /// <summary>
        /// Carries the offset from StartTimeTicks, not absolute ticks.
        /// </summary>
        public event TimingEventHandler TicksPositionChanged;

        #endregion

        #region SliderTime Property

        public long SliderTime
        {
            get
            {
                // The result is cached against the last slider value and recomputed only when the
                // bar moves. Example: a 10-minute range is 6,000,000,000 ticks; a value of 25000
                // gives slope 0.25, so the result is StartTimeTicks + 1,500,000,000, which is 2.5
                // min in. Resolution is span/100000, so this getter returns the slider's quantized
                // time.
                if ((int)tbCourse.Value != lastTbCourseVal)
                {
                    lastTbCourseVal = (int)tbCourse.Value;
                    lastTBCourseSliderTime = StartTimeTicks + Interpolate(0, 100000, 0, EndTimeTicks - StartTimeTicks, (int)tbCourse.Value);
                }

                return lastTBCourseSliderTime;
            }
            // Uses the long-argument Interpolate overload to turn ticks into a slider value.
            // UpdateSliderTime then clamps out-of-range ticks to either end.
            set
            {
                // Looking from the beginning...
                UpdateSliderTime(Interpolate(0, 100000, 0, EndTimeTicks - StartTimeTicks, value - StartTimeTicks), value);
            }
        }

        #endregion

        #region StartTimeTicks

        /// <summary>
        /// Gets or sets the StartTimeTicks.
        /// </summary>
        public long StartTimeTicks { get; set; }

        #endregion

        #region CourseAdjustment Property

        /// <summary>
        /// Sets a value indicating the CourseAdjustment.
        /// </summary>
        private bool CourseAdjustment
        {
            get
            {
                // Coarse mode means the fine bar is hidden and the coarse bar underneath is
                // usable.
                return !tbFine.Visible;
            }
            set
            {
                if (value)
                {
                    tbFine.Visible = false;
                    fineCourseButton.Font = new Font("Webdings", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
                    fineCourseButton.Padding = new Padding(4, 2, 0, 0);
                    fineCourseButton.Text = "L";
                }
                else
                {
                    // Entering fine mode anchors the fine bar at the current coarse time.
                    // TbFine_Scroll offsets from this anchor.
                    lastCoursePosition = this.SliderTime;

                    var timeInFile = TimeSpan.FromTicks(lastCoursePosition - StartTimeTicks);
                    var timeToEnd = TimeSpan.FromTicks(EndTimeTicks - lastCoursePosition);

                    // The fine bar runs 0 to 120000 ms, one minute each side of the pivot. The
                    // pivot is shifted so the bar's ends fall on the range ends. Example: 20 s in
                    // gives pivot 20000, so the left end reaches the start. With 15 s left, the
                    // pivot is 120000 - 15000 = 105000, so the right end reaches the end.
                    if (timeInFile <= TimeSpan.FromMinutes(1))
                    {
                        // Close to the Beginning...
                        tbFine.Value = finePivotPosition = (int)timeInFile.TotalMilliseconds;
                    }
                    else if (timeToEnd <= TimeSpan.FromMinutes(1))
                    {
                        // Close to the End...
                        tbFine.Value = finePivotPosition = 2 * 60000 - (int)timeToEnd.TotalMilliseconds;
                    }
                    else
                    {
                        // Right in the middle...
                        tbFine.Value = finePivotPosition = 60000;
                    }

                    tbFine.Visible = true;

                    fineCourseButton.Font = new Font("Wingdings 3", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
                    fineCourseButton.Padding = new Padding(4, 3, 0, 0);
                    fineCourseButton.Text = "1";
                }
            }
        }

        #endregion

        #region Playing Property

        /// <summary>
        /// Gets or sets a value indicating whether Playing.
        /// </summary>
        private bool Playing
        {
            get
            {
                // Playing state is read from the button glyph, so these texts are the only record
                // of it.
                return playPauseButton.Text == ";";
            }
            set
            {
                if (value)
                {
                    playPauseButton.Padding = new Padding(6, 0, 0, 0);
                    playPauseButton.Text = ";";
                }
                else
                {
                    playPauseButton.Padding = new Padding(7, 1, 0, 0);
                    playPauseButton.Text = "4";
                }
            }
        }

        #endregion

        /// <summary>
        /// Defines the lastCoursePosition.
        /// </summary>
        private long lastCoursePosition;

        /// <summary>
        /// Defines the finePivotPosition.
        /// </summary>
        private int finePivotPosition = 60000;
        /// <summary>
        /// Cache for the SliderTime getter. -1 means nothing is cached yet.
        /// </summary>
        private long lastTBCourseSliderTime = -1;
        private int lastTbCourseVal = -1;

        /// <summary>
        /// Debounce timer: each scroll restarts it, so it fires only after scrolling pauses for 500
        /// ms.
        /// </summary>
        private readonly System.Windows.Forms.Timer TrackBarTimer = new Timer();

        public S_TimingControls()
        {
            InitializeComponent();
            
            // These ranges overwrite the designer's Maximum of 10, so they must follow
            // InitializeComponent.
            tbCourse.Minimum = 0;
            tbCourse.Maximum = 100000;
            tbFine.Minimum = 0;
            tbFine.Maximum = 120000;

            this.TrackBarTimer.Interval = 500;
            this.TrackBarTimer.Tick += new System.EventHandler(this.TrackBarTimer_Tick);
            
        }

        #region Methods

        /// <summary>
        /// The FastForward.
        /// </summary>
        public void FastForward()
        {
            // During fast forward, seeking and fine mode are disabled. The orange button colour
            // marks the mode until Pause, Play or a skip resets it.
            backAllButton.Enabled = false;
            forwardAllButton.Enabled = false;

            tbCourse.Enabled = false;

            this.CourseAdjustment = true;
            fineCourseButton.Enabled = false;

            this.Playing = true;

            ffButton.BackColor = Color.FromArgb(255, 128, 0); // Orange.
        }

        /// <summary>
        /// Sets the range and resets the display to the start.
        /// </summary>
        public void InitializeTiming(DateTime start, DateTime end, string filename)
        {
            TimeSpan timeFromStart = end - start;

            this.StartTimeTicks = start.Ticks;
            this.EndTimeTicks = end.Ticks;

            // The SliderTime cache ignores range changes, so it is cleared here.
            lastTbCourseVal = -1;
            // Puts the slider at 0 and raises TicksPositionChanged with offset 0.
            SliderTime = start.Ticks;
            lblElapsed.Text = "00m00.000s";
            // Minutes use TotalMinutes, so durations over an hour show as, for example, 75m.
            lblRemaining.Text = "-" + ((int)timeFromStart.TotalMinutes).ToString("00") + "m" + timeFromStart.ToString(@"ss\.fff") + "s";
        }

        /// <summary>
        /// The Pause.
        /// </summary>
        public void Pause()
        {
            backAllButton.Enabled = true;
            forwardAllButton.Enabled = true;

            tbCourse.Enabled = true;

            this.CourseAdjustment = true;
            fineCourseButton.Enabled = true;
            this.Playing = false;

            ffButton.BackColor = Color.FromArgb(129, 204, 232); // Default Steel Blue
        }

        /// <summary>
        /// The Play.
        /// </summary>
        public void Play()
        {
            backAllButton.Enabled = true;
            forwardAllButton.Enabled = true;

            // While playing, the skip buttons stay enabled but the coarse bar cannot be dragged.
            tbCourse.Enabled = false;

            this.CourseAdjustment = true;
            fineCourseButton.Enabled = false;
            this.Playing = true;

            ffButton.BackColor = Color.FromArgb(129, 204, 232); // Default Steel Blue
        }

        /// <summary>
        /// Skips to the end.
        /// </summary>
        public void SkipToEnd()
        {
            tbCourse.Enabled = true;

            this.CourseAdjustment = true;
            fineCourseButton.Enabled = true;

            // Moves the slider to the end and raises TicksPositionChanged. No PlaybackActionClick
            // is sent.
            UpdateSliderTime(tbCourse.Maximum, EndTimeTicks);

            this.Playing = false;

            ffButton.BackColor = Color.FromArgb(129, 204, 232); // Default Steel Blue
        }

        /// <summary>
        /// Skips to the start.
        /// </summary>
        public void SkipToStart()
        {
            tbCourse.Enabled = true;

            this.CourseAdjustment = true;
            fineCourseButton.Enabled = true;

            UpdateSliderTime(tbCourse.Minimum, StartTimeTicks);

            this.Playing = false;

            ffButton.BackColor = Color.FromArgb(129, 204, 232); // Default Steel Blue
        }

        /// <summary>
        /// Defines the UpdateSliderTime.
        /// </summary>
        /// <param name="ticks">The ticks<see cref="long"/>.</param>
        public void UpdateSliderTime(long ticks)
        {
            DateTime playTs = new DateTime(ticks);

            TimeSpan timeFromStart = TimeSpan.FromTicks(ticks - StartTimeTicks);
            TimeSpan timeToEnd = TimeSpan.FromTicks(EndTimeTicks - ticks);

            // Whole minutes plus ss.fff. Example: 125.5 s gives "02m05.500s".
            lblElapsed.Text = ((int)timeFromStart.TotalMinutes).ToString("00") + "m" + timeFromStart.ToString(@"ss\.fff") + "s";
            lblRemaining.Text = "-" + ((int)timeToEnd.TotalMinutes).ToString("00") + "m" + timeToEnd.ToString(@"ss\.fff") + "s";

            // Wall-clock time of the position on a 12-hour clock with AM/PM.
            lblPlaybackTime.Text = playTs.ToString("hh:mm:ss.fff tt");

            TicksPositionChanged?.Invoke(this, new Playback.DataFile.TimingEventArgs(ticks - StartTimeTicks));
        }

        public void UpdateSliderTime(int sliderVal, long ticks)
        {
            // Ticks outside the range are pinned to the nearer end together with the matching
            // slider value. Otherwise the caller's sliderVal is used as given.
            if (ticks < StartTimeTicks)
            {
                sliderVal = 0;
                ticks = StartTimeTicks;
            }
            else if (ticks > EndTimeTicks)
            {
                sliderVal = tbCourse.Maximum;
                ticks = EndTimeTicks;
            }

            tbCourse.Value = sliderVal;

            UpdateSliderTime(ticks);
        }

        /// <summary>
        /// Defines the BackAllButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void BackAllButton_Click(object sender, EventArgs e)
        {
            // The handler only sends the request and changes no state here.
            OnPlaybackActionClick(PlaybackAction.SkipToStart);
        }

        /// <summary>
        /// Defines the BtnFineCourse_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void BtnFineCourse_Click(object sender, EventArgs e)
        {
            // Switching into fine mode recomputes the pivot from the current time each time.
            CourseAdjustment = !CourseAdjustment;
        }

        /// <summary>
        /// Defines the FfButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void FfButton_Click(object sender, EventArgs e)
        {
            // Fast forward starts from the current coarse-slider time.
            OnPlaybackActionClick(PlaybackAction.FastForward, SliderTime);
        }

        /// <summary>
        /// Defines the ForwardAllButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void ForwardAllButton_Click(object sender, EventArgs e)
        {
            OnPlaybackActionClick(PlaybackAction.SkipToEnd);
        }

        /// <summary>
        /// The Interpolate.
        /// </summary>
        /// <param name="xmin">The xmin<see cref="int"/>.</param>
        /// <param name="xmax">The xmax<see cref="int"/>.</param>
        /// <param name="ymin">The ymin<see cref="long"/>.</param>
        /// <param name="ymax">The ymax<see cref="long"/>.</param>
        /// <param name="x">The x<see cref="int"/>.</param>
        /// <returns>The <see cref="long"/>.</returns>
        private long Interpolate(int xmin, int xmax, long ymin, long ymax, int x)
        {
            // Maps x in [xmin,xmax] linearly onto [ymin,ymax] and clamps the result. With a
            // zero-width x range the division yields NaN or infinity, then slope is forced to 0,
            // giving ymin. Example: xmax 100000, x 50000, ymax 6e9 gives 3e9.
            double slope = Convert.ToDouble(x - xmin) / Convert.ToDouble(xmax - xmin);

            if (xmax - xmin == 0)
            {
                slope = 0;
            }
            else if (slope > 1.0)
            {
                slope = 1;
            }
            else if (slope < 0)
            {
                slope = 0;
            }

            // Convert.ToInt64 rounds to nearest, with ties to even, rather than truncating.
            long y = ymin + (Convert.ToInt64((ymax - ymin) * slope));

            if (y < ymin)
            {
                return ymin;
            }
            else if (y > ymax)
            {
                return ymax;
            }
            else
            {
                return y;
            }
        }

        /// <summary>
        /// The inverse mapping, from ticks to slider value. Example: span 6e9 and x 1.5e9 give
        /// 25000. Negative offsets give 0, and offsets past the span give ymax.
        /// </summary>
        private int Interpolate(int ymin, int ymax, long xmin, long xmax, long x)
        {
            double slope = Convert.ToDouble(x - xmin) / Convert.ToDouble(xmax - xmin);

            if (xmax - xmin == 0)
            {
                slope = 0;
            }
            else if (slope > 1.0)
            {
                slope = 1;
            }
            else if (slope < 0)
            {
                slope = 0;
            }

            // Convert.ToInt32 rounds to nearest, ties to even.
            int y = ymin + (Convert.ToInt32((ymax - ymin) * slope));

            if (y < ymin)
            {
                return ymin;
            }
            else if (y > ymax)
            {
                return ymax;
            }
            else
            {
                return y;
            }
        }

        /// <summary>
        /// Defines the OnPerformFullDataUpdate.
        /// </summary>
        /// <param name="currentPosition">The currentPosition<see cref="long"/>.</param>
        /// <param name="hideDFmessage">The hideDFmessage<see cref="bool"/>.</param>
        private void OnPerformFullDataUpdate(long currentPosition, bool hideDFmessage)
        {
            // Drag-time updates never force a hard search. Only the timer tick does.
            OnPerformFullDataUpdate(currentPosition, hideDFmessage, false);
        }
        private void OnPerformFullDataUpdate(long currentPosition, bool hideDFmessage, bool forceHardSearch)
        {
            // The delegate receives only the arguments, with no sender.
            PerformFullDataUpdate?.Invoke(new PlaybackViewEventArgs(currentPosition, hideDFmessage, forceHardSearch));
        }

        /// <summary>
        /// Defines the OnPlaybackActionClick.
        /// </summary>
        /// <param name="action">The action<see cref="PlaybackAction"/>.</param>
        private void OnPlaybackActionClick(PlaybackAction action)
        {
            PlaybackActionClick?.Invoke(new PlaybackEventArgs(action));
        }

        /// <summary>
        /// Defines the OnPlaybackActionClick.
        /// </summary>
        /// <param name="action">The action<see cref="PlaybackAction"/>.</param>
        /// <param name="position">The position<see cref="long"/>.</param>
        private void OnPlaybackActionClick(PlaybackAction action, long position)
        {
            PlaybackActionClick?.Invoke(new PlaybackEventArgs(action, position));
        }

        /// <summary>
        /// Defines the PlayButton_Click.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="EventArgs"/>.</param>
        private void PlayButton_Click(object sender, EventArgs e)
        {
            // Pause carries no position; Play resumes from the current slider time.
            if (Playing)
            {
                OnPlaybackActionClick(PlaybackAction.Pause);
            }
            else
            {
                OnPlaybackActionClick(PlaybackAction.Play, SliderTime);
            }
        }

        /// <summary>
        /// Defines the TbCourse_Scroll.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="ScrollEventArgs"/>.</param>
        private void TbCourse_Scroll(object sender, ScrollEventArgs e)
        {
            // Stop then Start restarts the debounce countdown on every scroll step.
            this.TrackBarTimer.Stop();
            this.TrackBarTimer.Start();
            // Dragging the coarse bar always leaves fine mode.
            this.CourseAdjustment = true;
            long curPos = SliderTime;
            UpdateSliderTime(curPos);
            // Drag updates ask to hide the DF message; the timer's final update does not.
            OnPerformFullDataUpdate(curPos, true);
        }

        /// <summary>
        /// Defines the TbFine_Scroll.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/>.</param>
        /// <param name="e">The e<see cref="ScrollEventArgs"/>.</param>
        private void TbFine_Scroll(object sender, ScrollEventArgs e)
        {
            // The offset from the pivot, converted from milliseconds to ticks. Example: pivot
            // 60000 and thumb 75000 give +15 s.
            long add = TimeSpan.FromMilliseconds(tbFine.Value - finePivotPosition).Ticks;
            // Going through the setter also moves the coarse bar and refreshes the labels and
            // TicksPositionChanged.
            SliderTime = lastCoursePosition + add;
            this.TrackBarTimer.Stop();
            this.TrackBarTimer.Start();
            // The exact anchor plus offset is sent, not the coarse bar's quantized time.
            OnPerformFullDataUpdate(lastCoursePosition + add, true);
        }

        private void TrackBarTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer one-shot until the next scroll restarts it.
            TrackBarTimer.Stop();
            // Uses the SliderTime getter, so the final update is at coarse-bar resolution.
            OnPerformFullDataUpdate(SliderTime, false, true);
        }

        private void SkipStopsButton_Click(object sender, EventArgs e)
        {
            // Sends On or Off according to the button's Checked state when clicked.
            if (skipStopsButton.Checked == true)
            {
                OnPlaybackActionClick(PlaybackAction.SkipStopsOn);
            }
            else
            {
                OnPlaybackActionClick(PlaybackAction.SkipStopsOff);
            }
        }

        #endregion

        /// <summary>
        /// Defines the backAllButton.
        /// </summary>
        NFCRoundButton backAllButton;

        /// <summary>
        /// Defines the components.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Defines the ffButton.
        /// </summary>
        NFCRoundButton ffButton;

        /// <summary>
        /// Defines the fineCourseButton.
        /// </summary>
        NFCRoundButton fineCourseButton;

        /// <summary>
        /// Defines the forwardAllButton.
        /// </summary>
        NFCRoundButton forwardAllButton;

        /// <summary>
        /// Defines the lblElapsed.
        /// </summary>
        Label lblElapsed;

        /// <summary>
        /// Defines the playPauseButton.
        /// </summary>
        NFCRoundButton playPauseButton;

        /// <summary>
        /// Defines the panel10.
        /// </summary>
        Panel panel10;

        /// <summary>
        /// Defines the tbCourse.
        /// </summary>
        VIBlend.WinForms.Controls.vTrackBar tbCourse;

        /// <summary>
        /// Defines the tbFine.
        /// </summary>
        VIBlend.WinForms.Controls.vTrackBar tbFine;

        #region Properties

        /// <summary>
        /// Public, unlike the other labels, so it is reachable from outside the control.
        /// </summary>
        public Label lblPlaybackTime;

        /// <summary>
        /// Defines the lblRemaining.
        /// </summary>
        private System.Windows.Forms.Label lblRemaining;

        private NFCRoundCheckedBox skipStopsButton;
        private Panel panelMain;
        /// <summary>
        /// Docked right beside panelMain; GPSDataAvailable sets its width.
        /// </summary>
        private Panel panelSkipStops;

        /// <summary>
        /// The Dispose.
        /// </summary>
        /// <param name="disposing">The disposing<see cref="bool"/>.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components before base disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// The InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.fineCourseButton = new NFCRoundButton();
            this.forwardAllButton = new NFCRoundButton();
            this.backAllButton = new NFCRoundButton();
            this.ffButton = new NFCRoundButton();
            this.playPauseButton = new NFCRoundButton();
            this.panel10 = new System.Windows.Forms.Panel();
            this.lblPlaybackTime = new System.Windows.Forms.Label();
            this.tbFine = new VIBlend.WinForms.Controls.vTrackBar();
            this.tbCourse = new VIBlend.WinForms.Controls.vTrackBar();
            this.lblElapsed = new System.Windows.Forms.Label();
            this.lblRemaining = new System.Windows.Forms.Label();
            this.skipStopsButton = new NFCRoundCheckedBox();
            this.panelMain = new Panel();
            this.panelSkipStops = new Panel();

            this.panel10.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelSkipStops.SuspendLayout();
            this.SuspendLayout();
            // 
            // fineCourseButton
            // 
            this.fineCourseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.fineCourseButton.BackColor = Color.FromArgb(129, 204, 232);
            this.fineCourseButton.FlatAppearance.BorderColor = Color.Black;
            this.fineCourseButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.fineCourseButton.FlatStyle = FlatStyle.Flat;
            this.fineCourseButton.Font = new Font("Webdings", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.fineCourseButton.ForeColor = Color.White;
            this.fineCourseButton.Location = new Point(738, 7);
            this.fineCourseButton.Margin = new Padding(0);
            this.fineCourseButton.Name = "fineCourseButton";
            this.fineCourseButton.OutterRingColor = Color.FromArgb(59, 71, 83);
            this.fineCourseButton.Padding = new Padding(4, 2, 0, 0);
            this.fineCourseButton.Size = new Size(42, 42);
            this.fineCourseButton.TabIndex = 26;
            this.fineCourseButton.Text = "L";
            this.fineCourseButton.UseVisualStyleBackColor = false;
            this.fineCourseButton.Click += new EventHandler(this.BtnFineCourse_Click);
            // 
            // forwardAllButton
            // 
            this.forwardAllButton.BackColor = Color.FromArgb(129, 204, 232);
            this.forwardAllButton.FlatAppearance.BorderColor = Color.Black;
            this.forwardAllButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.forwardAllButton.FlatStyle = FlatStyle.Flat;
            this.forwardAllButton.Font = new Font("Webdings", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(2)));
            this.forwardAllButton.ForeColor = Color.White;
            this.forwardAllButton.Location = new Point(154, 7);
            this.forwardAllButton.Margin = new Padding(0);
            this.forwardAllButton.Name = "forwardAllButton";
            this.forwardAllButton.OutterRingColor = Color.FromArgb(59, 71, 83);
            this.forwardAllButton.Padding = new Padding(4, 0, 0, 0);
            this.forwardAllButton.Size = new Size(42, 42);
            this.forwardAllButton.TabIndex = 25;
            this.forwardAllButton.Text = ":";
            this.forwardAllButton.UseVisualStyleBackColor = false;
            this.forwardAllButton.Click += new EventHandler(this.ForwardAllButton_Click);
            // 
            // backAllButton
            // 
            this.backAllButton.BackColor = Color.FromArgb(129, 204, 232);
            this.backAllButton.FlatAppearance.BorderColor = Color.Black;
            this.backAllButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.backAllButton.FlatStyle = FlatStyle.Flat;
            this.backAllButton.Font = new Font("Webdings", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(2)));
            this.backAllButton.ForeColor = Color.White;
            this.backAllButton.Location = new Point(3, 7);
            this.backAllButton.Margin = new Padding(0);
            this.backAllButton.Name = "backAllButton";
            this.backAllButton.OutterRingColor = Color.FromArgb(59, 71, 83);
            this.backAllButton.Padding = new Padding(4, 0, 0, 0);
            this.backAllButton.Size = new Size(42, 42);
            this.backAllButton.TabIndex = 24;
            this.backAllButton.Text = "9";
            this.backAllButton.UseVisualStyleBackColor = false;
            this.backAllButton.Click += new EventHandler(this.BackAllButton_Click);
            // 
            // ffButton
            // 
            this.ffButton.BackColor = Color.FromArgb(129, 204, 232);
            this.ffButton.FlatAppearance.BorderColor = Color.Black;
            this.ffButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.ffButton.FlatStyle = FlatStyle.Flat;
            this.ffButton.Font = new Font("Webdings", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(2)));
            this.ffButton.ForeColor = Color.White;
            this.ffButton.Location = new Point(108, 7);
            this.ffButton.Margin = new Padding(0);
            this.ffButton.Name = "ffButton";
            this.ffButton.OutterRingColor = Color.FromArgb(59, 71, 83);
            this.ffButton.Padding = new Padding(4, 0, 0, 0);
            this.ffButton.Size = new Size(42, 42);
            this.ffButton.TabIndex = 23;
            this.ffButton.Text = "8";
            this.ffButton.UseVisualStyleBackColor = false;
            this.ffButton.Click += new EventHandler(this.FfButton_Click);
            // 
            // playPauseButton
            // 
            this.playPauseButton.BackColor = Color.FromArgb(129, 204, 232);
            this.playPauseButton.FlatAppearance.BorderColor = Color.Black;
            this.playPauseButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.playPauseButton.FlatStyle = FlatStyle.Flat;
            this.playPauseButton.Font = new Font("Webdings", 33F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(2)));
            this.playPauseButton.ForeColor = Color.White;
            this.playPauseButton.Location = new Point(49, 1);
            this.playPauseButton.Margin = new Padding(0);
            this.playPauseButton.Name = "playPauseButton";
            this.playPauseButton.OutterRingColor = Color.FromArgb(59, 71, 83);
            this.playPauseButton.Padding = new Padding(7, 1, 0, 0);
            this.playPauseButton.Size = new Size(55, 55);
            this.playPauseButton.TabIndex = 22;
            this.playPauseButton.Text = "4";
            this.playPauseButton.UseVisualStyleBackColor = false;
            this.playPauseButton.Click += new EventHandler(this.PlayButton_Click);
            // 
            // panel10
            // 
            this.panel10.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel10.Controls.Add(this.lblPlaybackTime);
            this.panel10.Controls.Add(this.tbFine);
            this.panel10.Controls.Add(this.tbCourse);
            this.panel10.Controls.Add(this.lblElapsed);
            this.panel10.Controls.Add(this.lblRemaining);
            this.panel10.Location = new Point(198, 3);
            this.panel10.Margin = new Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new Size(540, 50);
            this.panel10.TabIndex = 21;
            // 
            // lblPlaybackTime
            // 
            this.lblPlaybackTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPlaybackTime.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPlaybackTime.ForeColor = Color.White;
            this.lblPlaybackTime.Location = new Point(0, 37);
            this.lblPlaybackTime.Name = "lblPlaybackTime";
            this.lblPlaybackTime.Size = new Size(540, 13);
            this.lblPlaybackTime.TabIndex = 13;
            this.lblPlaybackTime.Text = "12:00:00.000 PM";
            this.lblPlaybackTime.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tbFine
            // 
            this.tbFine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFine.BackColor = Color.Transparent;
            this.tbFine.Location = new Point(4, 18);
            this.tbFine.Maximum = 10;
            this.tbFine.Name = "tbFine";
            this.tbFine.RoundedCornersMask = ((byte)(15));
            this.tbFine.RoundedCornersMaskThumb = ((byte)(15));
            this.tbFine.RoundedCornersRadius = 0;
            this.tbFine.RoundedCornersRadiusThumb = 0;
            this.tbFine.Size = new Size(531, 20);
            this.tbFine.TabIndex = 11;
            this.tbFine.Text = "vTrackBar1";
            this.tbFine.ThumbSize = new Size(16, 16);
            this.tbFine.UseThemeBackground = false;
            this.tbFine.Value = 5;
            this.tbFine.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.EXTENDED_BLUE;
            this.tbFine.Scroll += this.TbFine_Scroll;
            // 
            // tbCourse
            // 
            this.tbCourse.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbCourse.BackColor = Color.Transparent;
            this.tbCourse.Location = new Point(4, 18);
            this.tbCourse.Maximum = 10;
            this.tbCourse.Name = "tbCourse";
            this.tbCourse.ProgressBackgroundBorder = Color.DodgerBlue;
            this.tbCourse.RoundedCornersMask = ((byte)(15));
            this.tbCourse.RoundedCornersMaskThumb = ((byte)(15));
            this.tbCourse.RoundedCornersRadius = 0;
            this.tbCourse.RoundedCornersRadiusThumb = 8;
            this.tbCourse.Size = new Size(531, 20);
            this.tbCourse.TabIndex = 11;
            this.tbCourse.Text = "vTrackBar1";
            this.tbCourse.ThumbSize = new Size(16, 16);
            this.tbCourse.Value = 5;
            this.tbCourse.VIBlendTheme = VIBlend.Utilities.VIBLEND_THEME.EXTENDED_BLUE;
            this.tbCourse.Scroll += this.TbCourse_Scroll;
            // 
            // lblElapsed
            // 
            this.lblElapsed.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblElapsed.ForeColor = Color.White;
            this.lblElapsed.Location = new Point(1, 6);
            this.lblElapsed.Name = "lblElapsed";
            this.lblElapsed.Size = new Size(75, 13);
            this.lblElapsed.TabIndex = 2;
            this.lblElapsed.Text = "00m00.000s";
            this.lblElapsed.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblRemaining
            // 
            this.lblRemaining.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblRemaining.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblRemaining.ForeColor = Color.White;
            this.lblRemaining.Location = new Point(460, 6);
            this.lblRemaining.Name = "lblRemaining";
            this.lblRemaining.Size = new Size(79, 13);
            this.lblRemaining.TabIndex = 12;
            this.lblRemaining.Text = "-00m00.000s";
            this.lblRemaining.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // skipStopsButton
            // 
            this.skipStopsButton.Appearance = Appearance.Button;
            this.skipStopsButton.BackColor = Color.FromArgb(129, 204, 232);
            this.skipStopsButton.FlatAppearance.BorderColor = Color.Black;
            this.skipStopsButton.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.skipStopsButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.skipStopsButton.FlatStyle = FlatStyle.Flat;
            this.skipStopsButton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.skipStopsButton.ForeColor = Color.White;
            this.skipStopsButton.Location = new Point(1, 1);
            this.skipStopsButton.Margin = new Padding(0);
            this.skipStopsButton.Name = "skipStopsButton";
            this.skipStopsButton.OutterRingColor = Color.FromArgb(59, 71, 83);
            this.skipStopsButton.Size = new Size(55, 55);
            this.skipStopsButton.TabIndex = 27;
            this.skipStopsButton.Text = "Skip\r\nStops";
            this.skipStopsButton.TextAlign = ContentAlignment.MiddleCenter;
            this.skipStopsButton.UseVisualStyleBackColor = false;
            this.skipStopsButton.Click += new EventHandler(this.SkipStopsButton_Click);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(backAllButton);
            this.panelMain.Controls.Add(panel10);
            this.panelMain.Controls.Add(fineCourseButton);
            this.panelMain.Controls.Add(playPauseButton);
            this.panelMain.Controls.Add(forwardAllButton);
            this.panelMain.Controls.Add(ffButton);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(784, 58);
            this.panelMain.TabIndex = 28;
            // 
            // panelSkipStops
            // 
            this.panelSkipStops.Controls.Add(this.skipStopsButton);
            this.panelSkipStops.Dock = DockStyle.Right;
            this.panelSkipStops.Location = new Point(784, 0);
            this.panelSkipStops.Name = "panelSkipStops";
            this.panelSkipStops.Size = new Size(57, 58);
            this.panelSkipStops.TabIndex = 29;
            // 
            // S_TimingControls
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(59, 71, 83);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelSkipStops);
            this.ForeColor = Color.White;
            this.Name = "S_TimingControls";
            this.Size = new Size(841, 58);
            this.panel10.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            panelSkipStops.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
