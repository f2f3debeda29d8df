/*
 * Draws a recorded GPS track on a chart, with longitude as X and latitude as Y, a cross marker at
 * the current playback record and a status line below it. Setup stores the data source, disables
 * power buttons whose source has no data, then SetupChart builds the two series, fits the axes and
 * shows the plain track. Choosing DF, SA or RX power rescales the selected color map to that
 * source's range, colors each track point by its nearest power value and redraws the legend.
 * Clicking the legend opens a map picker, and a pick re-applies the current source. CurrentTime
 * must only be called after Setup has built the chart.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.UI.SuperContextMenu;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.GPS
{
    public partial class GPSDataWindow : UserControl
    {
        /// <summary>
        /// Which power reading colors the track and is shown in the status line; None means the
        /// plain single-color track with no power text.
        /// </summary>
        private enum PowerSource
        {
            None = 0,
            DF = 1,
            SA = 2,
            RX = 3
        }

        /// <summary>
        /// Track data shared by every method below. Longitudes, Latitudes and Times are read by the
        /// same record index.
        /// </summary>
        public DataSourceGPS DataSource;
        private PoperContainer colorSelectorContainer;
        /// <summary>
        /// Last index passed to CurrentTime. The Select methods pass it back in so the marker and
        /// label survive a series rebuild.
        /// </summary>
        private int CurrentIndexTime;
        private PowerSource CurrentPowerSource;
        /// <summary>
        /// Eight maps, built in forward and reversed pairs. The picker's selection value is used
        /// directly as an index, so it must lie in 0–7.
        /// </summary>
        private ColorMapExpandable<short>[] ColorMaps = new ColorMapExpandable<short>[8];
        private SpectrogramColorSelector ColorSelector = new SpectrogramColorSelector();

        /// <summary>
        /// Precomputed color for each whole number from the first to the last key of
        /// SelectedColorMap, rebuilt by GetMappedColors after every rescale.
        /// </summary>
        private Dictionary<short, Color> MappedColors = new Dictionary<short, Color>();
        /// <summary>
        /// Holds a reference to an entry of ColorMaps, not a copy. ReScaleKeys therefore changes
        /// that stored map, and the new range stays with it until the next rescale.
        /// </summary>
        private ColorMapExpandable<short> SelectedColorMap;

        public GPSDataWindow()
        {
            InitializeComponent();

            // Set up the color maps

            short colorMin = -150;
            // The -150 to 0 range matches the designer's default legend labels; the Select methods
            // replace it with the data's own range.
            short colorMax = 0;

            // Maps 0 and 1 are the same four-color ramp, forward and reversed.
            ColorMaps[0] = new ColorMapExpandable<short>(
                new Color[] { Color.MidnightBlue, Color.Cyan, Color.Yellow, Color.Red }, colorMin, colorMax );

            ColorMaps[1] = new ColorMapExpandable<short>(
                new Color[] { Color.Red, Color.Yellow, Color.Cyan, Color.MidnightBlue }, colorMin, colorMax );

            // Maps 4 and 5 are a black/white ramp and its reverse.
            ColorMaps[4] = new ColorMapExpandable<short>(
                new Color[] { Color.Black, Color.White }, colorMin, colorMax );

            ColorMaps[5] = new ColorMapExpandable<short>(
                new Color[] { Color.White, Color.Black }, colorMin, colorMax );

            // Short ones

            ColorMaps[2] = new ColorMapExpandable<short>(
               new Color[] { Color.MidnightBlue, Color.Yellow }, colorMin, colorMax );

            // Each odd index from 1 to 7 reverses the colors of the even index before it.
            ColorMaps[3] = new ColorMapExpandable<short>(
                new Color[] { Color.Yellow, Color.MidnightBlue }, colorMin, colorMax );

            ColorMaps[6] = new ColorMapExpandable<short>(
                new Color[] { Color.MidnightBlue, Color.DeepPink }, colorMin, colorMax );

            ColorMaps[7] = new ColorMapExpandable<short>(
                new Color[] { Color.DeepPink, Color.MidnightBlue }, colorMin, colorMax );

            // Color selector

            ColorSelector.Setup(
                GenerateLegend(ColorMaps[0], 292, 20),
                GenerateLegend(ColorMaps[2], 292, 20),
                GenerateLegend(ColorMaps[6], 292, 20),
                GenerateLegend(ColorMaps[4], 292, 20));

            // The picker shows previews of maps 0, 2, 6 and 4 only. Its ColorSelected event is
            // handled below; the popup is opened from the legend click.
            colorSelectorContainer = new PoperContainer(ColorSelector);
            ColorSelector.ColorSelected += ColorSelector_ColorSelected;
            // Map 0 is the starting choice. Its keys are only rescaled once a power source is
            // chosen.
            ChangeColorMap(ColorMaps[0]);
        }

        /// <summary>
        /// Moves the marker to record index and rebuilds the status line. Needs Setup to have run,
        /// since the marker lives in series 1 and the index reads every data array.
        /// </summary>
        public void CurrentTime(int index)
        {
            CurrentIndexTime = index;

            // Series 1 holds only the current point, so it is cleared before the single new point
            // is added.
            view.Series[1].Points.Clear();
            view.Series[1].Points.AddXY(DataSource.Longitudes[index], DataSource.Latitudes[index]);

            int power;
            double savedPower;

            string sPower = "NA";
            switch (CurrentPowerSource)
            {
                // Power is looked up by the record's AddedTime. The invalid-level sentinel is
                // shown as 0, so a missing reading reads "0/100" rather than the sentinel.
                case PowerSource.DF: power = DataSource.MaxPowerDF.GetNearestInt(DataSource.MasterDataSet[CurrentIndexTime].AddedTime);
                    if (power == DataSourceGPS.InvalidPowerLever)
                    {
                        power = 0;
                    }
                    sPower = power.ToString() + "/100";
                    break;

                // SA power is a double in dBm; the same sentinel check maps a missing reading to
                // "0 dBm".
                case PowerSource.SA: savedPower = DataSource.MaxPowerSA.GetNearestDouble(DataSource.MasterDataSet[CurrentIndexTime].AddedTime);
                    if (savedPower == DataSourceGPS.InvalidPowerLever)
                    {
                        savedPower = 0;
                    }
                    sPower = savedPower.ToString() + " dBm";
                    break;

                case PowerSource.RX: power = DataSource.MaxPowerRX.GetNearestInt(DataSource.MasterDataSet[CurrentIndexTime].AddedTime);
                    if (power == DataSourceGPS.InvalidPowerLever)
                    {
                        power = 0;
                    }
                    sPower = power.ToString() + "/100";
                    break;
            }

            // Time, latitude and longitude to six decimals, and speed as at least two digits, for
            // example "09:14:05.250 AM | 38.123456°, -77.654321° | 07 MPH". The power part is only
            // appended when a power source is active.
            lblCurrentStats.Text =
                DataSource.Times[index].ToString("hh:mm:ss.fff tt") +
                "    |    " +
                DataSource.Latitudes[index].ToString("0.000000") + "°, " +
                DataSource.Longitudes[index].ToString("0.000000") + "°" +
                "    |    " +
                DataSource.MasterDataSet[index].Speed.ToString("00") + " MPH" +
                (CurrentPowerSource != PowerSource.None ? "    |    Power: " + sPower : "");
        }

        /// <summary>
        /// Tears down the chart and clears state. Afterwards view is null and the controls are
        /// disposed, so no other member that touches the chart may run.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < view.Series.Count; i++)
            {
                view.Series[i].Points.Clear();
                view.Series[i].Points.Dispose();
                view.Series[i].Dispose();
            }
            view.Series.Clear();
            view.Dispose();
            view = null;

            for (int i = 0; i < ColorMaps.Length; i++)
            {
                ColorMaps[i] = null;
            }
            MappedColors.Clear();

            // Controls are disposed from the last index down.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                this.Controls[i].Dispose();
            }
            this.Controls.Clear();
        }

        /// <summary>
        /// Stores the source and, only when it has data, disables the buttons whose power series is
        /// empty and builds the chart. With a null or empty source the chart keeps its designer
        /// series.
        /// </summary>
        public void Setup(DataSourceGPS dataSource)
        {
            DataSource = dataSource;

            if (DataSource != null && DataSource.HasData)
            {
                if (!DataSource.MaxPowerDF.HasData)
                {
                    buttonDF.Enabled = false;
                }

                if (!DataSource.MaxPowerSA.HasData)
                {
                    buttonSA.Enabled = false;
                }

                if (!DataSource.MaxPowerRX.HasData)
                {
                    buttonRX.Enabled = false;
                }

                SetupChart();
            }
        }

        private void ButtonDF_Click(object sender, EventArgs e)
        {
            SelectDF();
        }

        private void ButtonGPS_Click(object sender, EventArgs e)
        {
            SelectGPS();
        }

        private void ButtonRX_Click(object sender, EventArgs e)
        {
            SelectRX();
        }

        private void ButtonSA_Click(object sender, EventArgs e)
        {
            SelectSA();
        }

        /// <summary>
        /// Only swaps the reference. Keys are rescaled and MappedColors rebuilt later, by the
        /// Select methods.
        /// </summary>
        private void ChangeColorMap(ColorMapExpandable<short> CM)
        {
            SelectedColorMap = CM;
        }

        /// <summary>
        /// The selection value indexes ColorMaps directly. The legend image is set at once; DF, SA
        /// or RX is then re-run so the track is recolored with the new map rescaled to the current
        /// source. In plain GPS mode only the image changes.
        /// </summary>
        private void ColorSelector_ColorSelected(object sender, ColorSelectionEventArgs e)
        {
            ChangeColorMap(ColorMaps[(int)e.SelectedColor]);
            pbColorMapLegend.Image = GenerateLegend(ColorMaps[(int)e.SelectedColor], pbColorMapLegend.Width, pbColorMapLegend.Height);

            switch (CurrentPowerSource)
            {
                case PowerSource.DF:
                    SelectDF();
                    break;

                case PowerSource.SA:
                    SelectSA();
                    break;

                case PowerSource.RX:
                    SelectRX();
                    break;
            }
            // The popup is closed only after the track has been redrawn.
            colorSelectorContainer.Hide();
        }

        /// <summary>
        /// Passing no color map hides the four labels and the legend image, as used for the plain
        /// GPS view.
        /// </summary>
        private void DrawLegend(Bitmap b)
        {
            DrawLegend(b, null, null);
        }

        /// <summary>
        /// Shows the legend bitmap with four labels at the map's first key, one third and two
        /// thirds of the span, and last key. Integer division: keys 0 to 100 give 0, 33, 66, 100;
        /// keys -150 to 0 give -150, -100, -50, 0. Units are appended with no space, such as
        /// "-100dBm".
        /// </summary>
        private void DrawLegend(Bitmap b, ColorMapExpandable<short> cms, string units)
        {
            if (cms == null)
            {
                lblMinVal.Visible = false;
                lblMinMidVal.Visible = false;
                lblMaxMidVal.Visible = false;
                lblMaxVal.Visible = false;
                pbColorMapLegend.Visible = false;
            }
            else
            {
                lblMinVal.Visible = true;
                lblMinMidVal.Visible = true;
                lblMaxMidVal.Visible = true;
                lblMaxVal.Visible = true;
                pbColorMapLegend.Visible = true;

                short min = cms.Keys[0];
                short max = cms.Keys[cms.Keys.Length - 1];
                lblMinVal.Text = min.ToString() + units;
                lblMinMidVal.Text = (min + ((max - min) / 3)).ToString() + units;
                lblMaxMidVal.Text = (min + ((max - min) * 2 / 3)).ToString() + units;
                lblMaxVal.Text = max.ToString() + units;
            }

            pbColorMapLegend.Image = b;
        }

        /// <summary>
        /// Paints a horizontal gradient whose stops sit at the map's key positions with the map's
        /// colors. The Black start and end colors are replaced by InterpolationColors.
        /// </summary>
        private Bitmap GenerateLegend( ColorMapExpandable<short> colormap, int width, int height )
        {
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
            {
                using (LinearGradientBrush lgb = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.Black, Color.Black, LinearGradientMode.Horizontal))
                {
                    // GDI+ requires the positions to start at 0 and end at 1 and to match the
                    // colors in count, so GetKeyPositions must return them in that form.
                    ColorBlend cblLegend = new ColorBlend()
                    {
                        Positions = colormap.GetKeyPositions(),
                        Colors = colormap.Colors
                    };

                    lgb.InterpolationColors = cblLegend;
                    g.FillRectangle(lgb, lgb.Rectangle);
                }
            }

            return b;
        }

        /// <summary>
        /// Builds one dictionary entry per whole number in the key range, so point coloring is a
        /// lookup instead of an interpolation. Keys -150 to 0 give 151 entries. If the first key
        /// exceeds the last, the dictionary stays empty and every point takes an end color.
        /// </summary>
        private void GetMappedColors()
        {
            short min = SelectedColorMap.Keys[0];
            short max = SelectedColorMap.Keys[SelectedColorMap.Keys.Length - 1];

            MappedColors.Clear();
            for (short i = min; i <= max; i++)
            {
                MappedColors.Add(i, SelectedColorMap.GetColor(i));
            }
        }

        /// <summary>
        /// The offset of (Width - 300) / 2 centers a 300-pixel-wide picker over the legend. With
        /// the designer sizes, 25 + (558 - 300) / 2 = 154.
        /// </summary>
        private void pbColorMapLegend_Click(object sender, EventArgs e)
        {
            colorSelectorContainer.Show(pbColorMapLegend, pbColorMapLegend.Location.X + (pbColorMapLegend.Width - 300) / 2, 0);
        }

        /// <summary>
        /// Rescales the map to the DF data's integer range before building the lookup, so the first
        /// color marks the lowest reading and the last color marks the highest.
        /// </summary>
        private void SelectDF()
        {
            CurrentPowerSource = PowerSource.DF;
            
            short min = (short)DataSource.MaxPowerDF.MinInt();
            short max = (short)DataSource.MaxPowerDF.MaxInt();
            SelectedColorMap.ReScaleKeys(min, max);
            GetMappedColors();

            DrawLegend(GenerateLegend(SelectedColorMap, pbColorMapLegend.Width, pbColorMapLegend.Height), SelectedColorMap, "/100");

            Series series;

            series = new Series("DF");
            if (DataSource.MaxPowerDF.HasData)
            {
                series.ChartType = SeriesChartType.Line;
                series.BorderWidth = 2;

                // Points are bound in record order, so point i matches Times[i]. NumberRecords
                // must not exceed the number of bound points.
                series.Points.DataBindXY(DataSource.Longitudes, DataSource.Latitudes);

                for (int i = 0; i < DataSource.NumberRecords; i++)
                {
                    double power = DataSource.MaxPowerDF.GetNearestInt(DataSource.Times[i]);

                    Color c;
                    // The cast truncates toward zero. A value missing from the lookup is clamped:
                    // below the first key it takes the first color, otherwise the last color.
                    if (MappedColors.TryGetValue((short)power, out c) == false)
                    {
                        if (power < SelectedColorMap.Keys[0])
                        {
                            c = SelectedColorMap.Colors[0];
                        }
                        else
                        {
                            c = SelectedColorMap.Colors[SelectedColorMap.Colors.Length - 1];
                        }
                    }
                    series.Points[i].Color = c;
                }
            }

            // Replaces the track series at index 0 and leaves the marker series at index 1 alone.
            view.Series[0] = series;

            CurrentTime(CurrentIndexTime);
        }

        /// <summary>
        /// Shows the track as one red FastLine with no per-point colors and hides the legend.
        /// </summary>
        private void SelectGPS()
        {
            CurrentPowerSource = PowerSource.None;

            DrawLegend(null);

            Series series;

            series = new Series("GPS")
            {
                ChartType = SeriesChartType.FastLine,
                BorderWidth = 2,
                Color = Color.Red
            };

            series.Points.DataBindXY(DataSource.Longitudes, DataSource.Latitudes);

            view.Series[0] = series;

            CurrentTime(CurrentIndexTime);
        }

        /// <summary>
        /// Same steps as SelectDF but reads the RX power series.
        /// </summary>
        private void SelectRX()
        {
            CurrentPowerSource = PowerSource.RX;
            
            short min = (short)DataSource.MaxPowerRX.MinInt();
            short max = (short)DataSource.MaxPowerRX.MaxInt();
            SelectedColorMap.ReScaleKeys(min, max);
            GetMappedColors();

            DrawLegend(GenerateLegend(SelectedColorMap, pbColorMapLegend.Width, pbColorMapLegend.Height), SelectedColorMap, "/100");

            Series series;

            series = new Series("RX");
            if (DataSource.MaxPowerRX.HasData)
            {
                series.ChartType = SeriesChartType.Line;
                series.BorderWidth = 2;

                series.Points.DataBindXY(DataSource.Longitudes, DataSource.Latitudes);

                for (int i = 0; i < DataSource.NumberRecords; i++)
                {
                    double power = DataSource.MaxPowerRX.GetNearestInt(DataSource.Times[i]);

                    Color c;
                    if (MappedColors.TryGetValue((short)power, out c) == false)
                    {
                        if (power < SelectedColorMap.Keys[0])
                        {
                            c = SelectedColorMap.Colors[0];
                        }
                        else
                        {
                            c = SelectedColorMap.Colors[SelectedColorMap.Colors.Length - 1];
                        }
                    }
                    series.Points[i].Color = c;
                }
                series.Enabled = true;
            }

            view.Series[0] = series;

            CurrentTime(CurrentIndexTime);
        }

        /// <summary>
        /// SA readings are doubles; the casts truncate the range toward zero, for example -87.6
        /// becomes -87, and the same truncation is applied to each point's lookup key below.
        /// </summary>
        private void SelectSA()
        {
            CurrentPowerSource = PowerSource.SA;
            
            short min = (short)DataSource.MaxPowerSA.MinDouble();
            short max = (short)DataSource.MaxPowerSA.MaxDouble();
            SelectedColorMap.ReScaleKeys(min, max);
            GetMappedColors();

            DrawLegend(GenerateLegend(SelectedColorMap, pbColorMapLegend.Width, pbColorMapLegend.Height), SelectedColorMap, "dBm");

            Series series;

            series = new Series("SA");
            if (DataSource.MaxPowerSA.HasData)
            {
                series.ChartType = SeriesChartType.Line;
                series.BorderWidth = 2;

                series.Points.DataBindXY(DataSource.Longitudes, DataSource.Latitudes);

                for (int i = 0; i < DataSource.NumberRecords; i++)
                {
                    double power = DataSource.MaxPowerSA.GetNearestDouble(DataSource.Times[i]);

                    Color c;
                    if (MappedColors.TryGetValue((short)power, out c) == false)
                    {
                        if (power < SelectedColorMap.Keys[0])
                        {
                            c = SelectedColorMap.Colors[0];
                        }
                        else
                        {
                            c = SelectedColorMap.Colors[SelectedColorMap.Colors.Length - 1];
                        }
                    }
                    series.Points[i].Color = c;
                }
            }

            view.Series[0] = series;

            CurrentTime(CurrentIndexTime);
        }

        /// <summary>
        /// Fits the axes so X and Y keep the same units per pixel. Despite their names, the Lat
        /// variables hold the longitude (X) span and the Long variables the latitude (Y) span.
        /// </summary>
        private void ScaleChartAxis()
        {
            if (DataSource != null && DataSource.NumberRecords > 0)
            {
                Axis x = view.ChartAreas[0].AxisX ;
                Axis y = view.ChartAreas[0].AxisY;

                // A single record has no span, so a fixed ±0.001 box is drawn around it and the
                // power buttons are disabled.
                if (DataSource.NumberRecords == 1)
                {
                    y.Minimum = DataSource.Latitudes[0] - 0.001;
                    y.Maximum = DataSource.Latitudes[0] + 0.001;
                    x.Minimum = DataSource.Longitudes[0] - 0.001;
                    x.Maximum = DataSource.Longitudes[0] + 0.001;

                    buttonDF.Enabled = false;
                    buttonSA.Enabled = false;
                    buttonRX.Enabled = false;
                }
                else
                {
                    double maxLat = DataSource.Longitudes.Max();
                    double minLat = DataSource.Longitudes.Min();
                    double distLat = maxLat - minLat;
                    double centerLat = minLat + (distLat / 2.0);

                    double maxLong = DataSource.Latitudes.Max();
                    double minLong = DataSource.Latitudes.Min();
                    double distLong = maxLong - minLong;
                    double centerLong = minLong + (distLong / 2.0);

                    // If every point shares one latitude, distLong is zero and the ratio is
                    // infinite, so the else branch runs.
                    double dataAspectRatio = distLat / distLong;
                    double viewAspectRatio = 1.0 * view.Width / view.Height;

                    double extension = 0;
                    // The span that is relatively larger gets 5% padding on each side (10% in
                    // total). The other axis is widened to the same scale using the matching 1.1
                    // factor, centered on its midpoint. Example: X span 0.02, Y span 0.01, view
                    // 600×300 gives equal ratios of 2. Y then runs from minimum minus 0.0005 to
                    // maximum plus 0.0005, and X covers 0.01 × 2 × 1.1 = 0.022 around its center.
                    if (dataAspectRatio <= viewAspectRatio)
                    {
                        y.Minimum = (minLong) - (distLong * 0.05);
                        y.Maximum = (maxLong) + (distLong * 0.05);

                        extension = (distLong) * viewAspectRatio * 1.1;

                        x.Minimum = centerLat - (extension / 2.0);
                        x.Maximum = centerLat + (extension / 2.0);
                    }
                    else
                    {
                        x.Minimum = (minLat) - (distLat * 0.05);
                        x.Maximum = (maxLat) + (distLat * 0.05);

                        extension = (distLat) / viewAspectRatio * 1.1;

                        y.Minimum = centerLong - (extension / 2.0);
                        y.Maximum = centerLong + (extension / 2.0);
                    }
                }
            }
        }

        /// <summary>
        /// Series 0 is a placeholder that the Select methods replace, and series 1 is the marker
        /// CurrentTime moves. This order must hold. The axes are fitted before the first track is
        /// drawn.
        /// </summary>
        private void SetupChart()
        {
            view.Series.Clear();

            view.Series.Add("Trace");

            Series current;
            current = new Series("Current");
            current.ChartType = SeriesChartType.Point;
            current.MarkerColor = Color.DodgerBlue;
            current.MarkerStyle = MarkerStyle.Cross;
            current.MarkerSize = 15;

            view.Series.Add(current);

            ScaleChartAxis();
            SelectGPS();
        }

        /// <summary>
        /// Re-fits on each resize so the aspect ratio follows the new view size. Before Setup the
        /// null check in ScaleChartAxis makes this do nothing.
        /// </summary>
        private void view_SizeChanged(object sender, EventArgs e)
        {
            ScaleChartAxis();
        }
    }
}
