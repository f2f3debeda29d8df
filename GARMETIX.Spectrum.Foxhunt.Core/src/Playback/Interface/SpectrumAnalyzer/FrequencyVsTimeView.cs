/*
 * Plots the power recorded at one chosen frequency across all records of a spectrum data source,
 * with record index on the X axis and dBm on the Y axis. GenerateOverallData samples each trace
 * into the X and Y arrays and picks Y-axis bounds, then SetupPlot binds those arrays to a new
 * series and fills the frequency and time labels. UpdateCurrent moves the first strip line to the
 * current record, while the mouse handlers move the second one under the cursor and fill the
 * tooltip from X, Y and the data source's times.
 */
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.SpectrumAnalyzer {
  public partial class FrequencyVsTimeView : UserControl {
    public GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile.DataSourceSA DataSource = null;

    /// <summary>
    /// X holds record indices 0 to NumberRecords-1; Y holds the matching power, or
    /// InvalidPowerLever where that record's span does not cover the frequency.
    /// </summary>
    private double[] X;
    private double[] Y;

    public FrequencyVsTimeView() {
      InitializeComponent();
    }

    /// <summary>
    /// Disposes every series and the chart itself and sets view to null, so no plotting or
    /// strip-line method can run on this control afterwards.
    /// </summary>
    public void Release() {
      for (int i = 0; i < view.Series.Count; i++) {
        view.Series[i].Points.Clear();
        view.Series[i].Points.Dispose();
        view.Series[i].Dispose();
      }
      view.Series.Clear();
      view.Dispose();
      view = null;
    }

    #region PLOTTING
    public void GenerateOverallData(double frequency) {
      if (DataSource != null) {
        X = new double[DataSource.NumberRecords];
        Y = new double[DataSource.NumberRecords];
        double minY = double.MaxValue;
        for (int t = 0; t < Y.Length; t++) {
          X[t] = t;
          Y[t] = DataSourceSA.InvalidPowerLever;
          if (DataSource.MinimumFrequencies[t] <= frequency && DataSource.MaximumFrequencies[t] >= frequency) {
            // Maps the frequency linearly onto the trace's bins: a 100–200 MHz span with 101
            // points puts 150 MHz at (50/100)*100 = bin 50.
            int index = (int)Math.Round((frequency - DataSource.MinimumFrequencies[t]) / (DataSource.MaximumFrequencies[t] - DataSource.MinimumFrequencies[t])
              * (DataSource.SpectrumTraces[t].Length - 1));
            if (index >= DataSource.SpectrumTraces[t].Length) {
              index = DataSource.SpectrumTraces[t].Length - 1;
            } else if (index < 0) {
              index = 0;
            }
            Y[t] = DataSource.SpectrumTraces[t][index];
            if (Y[t] < minY) {
              minY = Y[t];
            }
          }
        }

        // Bounds are padded by 10 dB past the rounded extremes: minY -73.4 rounds to -70, giving
        // -80, and a maximum of -52 rounds to -50, giving -40.
        int maxPower = RoundNum(Y.Max(), 10) + 10;
        int minPower = RoundNum(minY, 10) - 10;

        // Nobody measured this frequency 
        if (minY == double.MaxValue) {
          // No record covered the frequency, so a fixed -100 to 0 dBm range is shown.
          maxPower = 0;
          minPower = -100;
        } else if (maxPower - minPower <= 50) {
          // Short spans are widened to exactly 50 or 100 dB; the -80 to -40 example becomes -80 to
          // -30.
          maxPower = minPower + 50;
        } else if (maxPower - minPower <= 100) {
          maxPower = minPower + 100;
        } else if ((maxPower - minPower) % 20 != 0) {
          // Both bounds are multiples of 10, so adding 10 makes a larger span a multiple of 20 and
          // the 20 dB labels reach the top.
          maxPower = maxPower + 10;
        }

        SetupPlot(frequency, minPower, maxPower);
      }
    }

    private void SetupPlot(double freq, int minPower, int maxPower) {
      view.Series.Clear();
      Series series1 = view.Series.Add("Series");
      series1.ChartType = SeriesChartType.FastLine;
      series1.BorderWidth = 2;
      series1.Color = Color.DodgerBlue;
      series1.Points.DataBindXY(X, new double[][] { Y });

      Axis axisX = view.ChartAreas[0].AxisX;
      axisX.Minimum = X[0];
      axisX.Maximum = X[DataSource.NumberRecords - 1];
      axisX.Interval = (axisX.Maximum - axisX.Minimum) / 10;

      Axis axisY = view.ChartAreas[0].AxisY;
      axisY.Minimum = minPower;
      axisY.Maximum = maxPower;
      axisY.Interval = 10;
      // Grid lines stay 10 dB apart; labels appear every 10 dB only on a 50 dB span.
      axisY.LabelStyle.Interval = maxPower - minPower == 50 ? 10 : 20;

      lblFrequency.Text = "Power vs Time at: " + freq.ToString("#.######") + " MHz";
      lblMinTime.Text = DataSource.Times[0].ToString("hh:mm:ss.fff tt");
      lblMaxTime.Text = DataSource.Times[DataSource.NumberRecords - 1].ToString("hh:mm:ss.fff tt");
    }

    public void UpdateCurrent(int index) {
      if (DataSource != null) {
        CurrentTimeStripLine(index);
      }
    }

    private void View_MouseMove(object sender, MouseEventArgs e) {
      try {
        double x = view.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
        HoveredTimeStripLine((int)x);
        // Time is interpolated linearly between the first and last timestamps by the cursor's
        // fraction of the X range, not read from the record under the cursor.
        TimeSpan timeOffset = TimeSpan.FromMilliseconds((DataSource.Times[DataSource.NumberRecords - 1] - DataSource.Times[0]).TotalMilliseconds * (x / X[X.Length - 1]));
        string powerReport = Y[(int)x] == DataSourceSA.InvalidPowerLever ? "Not Collected" : Y[(int)x].ToString("0.0") + " dBm";
        lblTooltip.Text = (DataSource.Times[0] + timeOffset).ToString("hh:mm:ss.fff tt") + "\n" + powerReport;
      } catch {
        // Any exception here, such as the cursor lying outside the data, shows "Error" instead of
        // a reading.
        lblTooltip.Text = "Error";
      }
    }

    private void View_MouseEnter(object sender, EventArgs e) {
      lblTooltip.Visible = true;
    }

    private void View_MouseLeave(object sender, EventArgs e) {
      if (X != null && X.Length > 0) {
        HoveredTimeStripLine((int)X[X.Length - 1] + 5);
      }
      lblTooltip.Visible = false;
    }

    private void CurrentTimeStripLine(int x) {
      StripLine stripLine = view.ChartAreas[0].AxisX.StripLines[0];
      // An interval of double.MaxValue keeps the strip line from repeating, so it is drawn only at
      // IntervalOffset.
      stripLine.Interval = double.MaxValue;
      stripLine.IntervalOffset = x;
    }

    private void HoveredTimeStripLine(int x) {
      StripLine stripLine = view.ChartAreas[0].AxisX.StripLines[1];
      stripLine.Interval = double.MaxValue;
      stripLine.IntervalOffset = x;
    }

    /// <summary>
    /// Rounds a double to the nearest multiple of step
    /// </summary>
    /// <param name="num">Number to round</param>
    /// <param name="step">The multiple to round to</param>
    /// <returns>The rounded number</returns>
    private int RoundNum(double num, double step) {
      // Halves round away from zero: 45 gives 50, -45 gives -50, -44 gives -40.
      if (num >= 0) {
        return (int)(Math.Floor((num + step / 2) / step) * step);
      } else {
        return (int)(Math.Ceiling((num - step / 2) / step) * step);
      }
    }
    #endregion
  }
}
