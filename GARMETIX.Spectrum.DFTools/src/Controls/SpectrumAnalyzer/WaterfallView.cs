/*
 * Draws a scrolling waterfall of spectrum traces. Each InjectData call turns one trace into a
 * one-pixel-high bitmap, using a precomputed dictionary from integer level to color, and queues
 * it. UpdateSG then repaints the picture box with the oldest row at the top and the newest at the
 * bottom, each row stretched to the control width and repeated LineHeight times. Below the rows,
 * an 11-pixel strip shows glyphs for the first trace's four markers. Changing the color map or the
 * min/max range rebuilds both the color dictionary and the legend, while rows already queued keep
 * their old colors.
 */
using GARMETIX.Spectrum.DFTools.Properties;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.UI.SuperContextMenu;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.Controls.SpectrumAnalyzer
{
    public class WaterfallView : UserControl
    {
        /// <summary>
        /// Range in dB covered by the active map; GetMappedColors overwrites both values from the
        /// selected map's first and last keys.
        /// </summary>
        private short MinValue = -150, MaxValue = 0;
        private NumPad MyNumPad = new NumPad();
        private PoperContainer numPadContainer;
        private SpectrogramColorSelector ColorSelector = new SpectrogramColorSelector();
        private PoperContainer colorSelectorContainer;
        private int TraceWidth;
        private int Width, Height;
        /// <summary>
        /// Pixel height kept below the rows for marker glyphs, equal to the 11-pixel glyph height
        /// drawn in UpdateSG.
        /// </summary>
        private int MarkerBuffer = 11;
        /// <summary>
        /// Each queued trace is drawn this many pixels tall.
        /// </summary>
        private int LineHeight = 3;
        private SAData LastRecord;
        private TraceClass[] Traces;
        /// <summary>
        /// Odd slots hold the reversed gradient of the even slot before them, for example slot 1
        /// reverses slot 0.
        /// </summary>
        private ColorMapExpandable<short>[] ColorMaps = new ColorMapExpandable<short>[8];
        private ColorMapExpandable<short> SelectedColorMap;
        /// <summary>
        /// Oldest row first; each bitmap is TraceWidth by 1 pixel.
        /// </summary>
        private Queue<Bitmap> ColoredTraces = new Queue<Bitmap>();
        private Bitmap Spectrogram;
        /// <summary>
        /// One entry per integer level from MinValue to MaxValue inclusive, so -150..0 gives 151
        /// entries.
        /// </summary>
        private Dictionary<short, Color> MappedColors = new Dictionary<short, Color>();

        public WaterfallView()
        {
            InitializeComponent();

            ColorMaps[0] = new ColorMapExpandable<short>(new Color[] { Color.MidnightBlue, Color.Cyan, Color.Yellow, Color.Red }, MinValue, MaxValue);
            ColorMaps[1] = new ColorMapExpandable<short>(new Color[] { Color.Red, Color.Yellow, Color.Cyan, Color.MidnightBlue }, MinValue, MaxValue);
            ColorMaps[4] = new ColorMapExpandable<short>(new Color[] { Color.Black, Color.White }, MinValue, MaxValue);
            ColorMaps[5] = new ColorMapExpandable<short>(new Color[] { Color.White, Color.Black }, MinValue, MaxValue);
            ColorMaps[2] = new ColorMapExpandable<short>(new Color[] { Color.MidnightBlue, Color.Yellow }, MinValue, MaxValue);
            ColorMaps[3] = new ColorMapExpandable<short>(new Color[] { Color.Yellow, Color.MidnightBlue }, MinValue, MaxValue);
            ColorMaps[6] = new ColorMapExpandable<short>(new Color[] { Color.MidnightBlue, Color.DeepPink }, MinValue, MaxValue);
            ColorMaps[7] = new ColorMapExpandable<short>(new Color[] { Color.DeepPink, Color.MidnightBlue }, MinValue, MaxValue);

            numPadContainer = new PoperContainer(MyNumPad);
            MyNumPad.BackColor = Color.White;
            MyNumPad.Input += MyNumPad_Input;

            // Legend strips for slots 0, 2, 6 and 4, in the order the selector shows them.
            ColorSelector.Setup(GenerateLegend(ColorMaps[0], 292, 20), GenerateLegend(ColorMaps[2], 292, 20), GenerateLegend(ColorMaps[6], 292, 20), GenerateLegend(ColorMaps[4], 292, 20));
            colorSelectorContainer = new PoperContainer(ColorSelector);
            ColorSelector.ColorSelected += ColorSelector_ColorSelected;

            ChangeColorMap(ColorMaps[0]);
        }

        private void ColorSelector_ColorSelected(object sender, ColorSelectionEventArgs e)
        {
            // The selected enum value is used directly as the slot index into ColorMaps.
            ChangeColorMap(ColorMaps[(int)e.SelectedColor]);
            colorSelectorContainer.Hide();
        }

        private void ChangeColorMap(ColorMapExpandable<short> CM)
        {
            SelectedColorMap = CM;
            GetMappedColors();
            GenerateLegend();
        }

        public void ConnectTraces(TraceClass[] traces)
        {
            Traces = traces;
        }

        /// <summary>
        /// Trims the queue so one more row still fits. With a 147-pixel box, Height is 136 and 136
        /// / 3 is 45, so trimming stops at 44 rows and InjectData brings it back to 45. When Height
        /// / LineHeight is 0, the queue is emptied.
        /// </summary>
        private void UpdateSizes()
        {
            Width = sgPB.Width;
            Height = sgPB.Height - MarkerBuffer;
            while (ColoredTraces.Count > 0 && ColoredTraces.Count >= Height / LineHeight)
            {
                var t = ColoredTraces.Dequeue();
                t.Dispose();
            }
        }

        public void InjectData(SAData data)
        {
            LastRecord = data;
            // Rows of different widths can't share one stretch source rectangle, so the history is
            // dropped when the trace length changes.
            if (data.Trace.Length != TraceWidth)
            {
                TraceWidth = data.Trace.Length;
                ColoredTraces.Clear();
            }
            UpdateSizes();
            var generatedBitmap = new Bitmap(TraceWidth, 1);
            for (int i = 0; i < TraceWidth; i++)
            {
                short valueAtIndex = (short)data.Trace[i];
                Color mappedColor;
                // Levels outside the dictionary are clamped: with keys -150..0, -160 takes the
                // first color and 5 takes the last.
                if (!MappedColors.TryGetValue(valueAtIndex, out mappedColor))
                {
                    if (valueAtIndex < SelectedColorMap.Keys[0])
                        mappedColor = SelectedColorMap.Colors[0];
                    else
                        mappedColor = SelectedColorMap.Colors[SelectedColorMap.Colors.Length - 1];
                }
                generatedBitmap.SetPixel(i, 0, mappedColor);
            }
            ColoredTraces.Enqueue(generatedBitmap);

            UpdateSG();
        }

        public void ResetTraces()
        {
            while (ColoredTraces.Count > 0)
                ColoredTraces.Dequeue().Dispose();
            UpdateSG();
        }

        public void Reset(short min, short max)
        {
            // The span must be at least 4 dB: min -10 with max -7 is ignored, and min -10 with max
            // -6 is accepted.
            if (min >= max - 3)
                return;

            MinValue = min;
            MaxValue = max;
            // All eight maps are rescaled, so a map picked later already uses the current range.
            ReScaleKeys(MinValue, MaxValue);
        }

        /// <summary>
        /// After this, the maps and the dictionary are gone, so the view can no longer map colors
        /// or rescale.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < ColorMaps.Length; i++)
                ColorMaps[i] = null;
            MappedColors = null;
            if (Spectrogram != null)
            {
                Spectrogram.Dispose();
                Spectrogram = null;
            }
        }

        public void UpdateSG()
        {
            // Any exception during a redraw is swallowed, which leaves the previous image on
            // screen.
            try
            {
                if (Width != sgPB.Width || Height != sgPB.Height - MarkerBuffer)
                    UpdateSizes();
                // The bitmap height includes the marker strip below the rows.
                Bitmap spectrogram = new Bitmap(Width, Height + MarkerBuffer);
                using (Graphics g = Graphics.FromImage(spectrogram))
                {
                    // Only the row area is filled white; the marker strip keeps the bitmap's
                    // default pixels.
                    g.FillRectangle(Brushes.White, 0, 0, Width, Height);
                    var colorBitmaps = ColoredTraces.ToArray();
                    var cBitmapLength = colorBitmaps.Length;
                    // Rows are bottom-aligned. With Height 136 and 45 rows, row 0 starts at y =
                    // 136 - 135 = 1 and the newest row covers y 133 to 135. Each 1-pixel source
                    // row is stretched to Width.
                    for (int i = 0; i < ColoredTraces.Count; i++)
                        for (int j = 0; j < LineHeight; j++)
                            g.DrawImage(colorBitmaps[i], new Rectangle(0, Height - cBitmapLength * LineHeight + (i * LineHeight) + j, Width, 1), new Rectangle(0, 0, TraceWidth, 1), GraphicsUnit.Pixel);

                    if (LastRecord != null && Traces != null)
                    {
                        // This is the left-edge frequency of the span, not its center: center 100
                        // with span 20 gives 90.
                        var scaledCenter = LastRecord.CenterFreq - (LastRecord.Span / 2d);
                        int x;
                        if (Traces[0].Marker[0].Enabled)
                        {
                            // A marker at 95 in that span lies at 0.25 of the width, so 89 pixels
                            // on a 356-pixel box. Subtracting 6 centers the 12-pixel glyph,
                            // putting it at x = 83.
                            x = (int)Math.Round((Traces[0].Marker[0].Frequency - scaledCenter) / LastRecord.Span * Width) - 6;
                            g.DrawImage(Resources.M1, new Rectangle(x, Height, 12, 11), new Rectangle(0, 0, 12, 11), GraphicsUnit.Pixel);
                        }
                        if (Traces[0].Marker[1].Enabled)
                        {
                            x = (int)Math.Round((Traces[0].Marker[1].Frequency - scaledCenter) / LastRecord.Span * Width) - 6;
                            g.DrawImage(Resources.M2, new Rectangle(x, Height, 12, 11), new Rectangle(0, 0, 12, 11), GraphicsUnit.Pixel);
                        }
                        if (Traces[0].Marker[2].Enabled)
                        {
                            x = (int)Math.Round((Traces[0].Marker[2].Frequency - scaledCenter) / LastRecord.Span * Width) - 6;
                            g.DrawImage(Resources.M3, new Rectangle(x, Height, 12, 11), new Rectangle(0, 0, 12, 11), GraphicsUnit.Pixel);
                        }
                        if (Traces[0].Marker[3].Enabled)
                        {
                            x = (int)Math.Round((Traces[0].Marker[3].Frequency - scaledCenter) / LastRecord.Span * Width) - 6;
                            g.DrawImage(Resources.M4, new Rectangle(x, Height, 12, 11), new Rectangle(0, 0, 12, 11), GraphicsUnit.Pixel);
                        }
                    }
                }
                // The new image is set before the old one is disposed, so the box never shows a
                // disposed bitmap.
                var previousImage = sgPB.Image;
                sgPB.Image = spectrogram;
                if (previousImage != null)
                    previousImage.Dispose();
            } 
            catch
            {}
        }

        /// <summary>
        /// Builds a horizontal gradient whose stops come from the map's key positions and colors.
        /// </summary>
        private Bitmap GenerateLegend(ColorMapExpandable<short> colormap, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                // The two White colors are placeholders that InterpolationColors replaces.
                using (LinearGradientBrush lgb = new LinearGradientBrush(new Rectangle(0, 0, width, height), Color.White, Color.White, LinearGradientMode.Horizontal))
                {
                    ColorBlend cb = new ColorBlend()
                    {
                        Positions = colormap.GetKeyPositions(),
                        Colors = colormap.Colors
                    };
                    lgb.InterpolationColors = cb;

                    g.FillRectangle(lgb, lgb.Rectangle);
                }
            }
            return result;
        }

        private void GenerateLegend()
        {
            // The labels show the map's end keys, which match MinValue and MaxValue after
            // GetMappedColors.
            lblMinVal.Text = SelectedColorMap.Keys[0].ToString() + "dBm";
            lblMaxVal.Text = SelectedColorMap.Keys[SelectedColorMap.Keys.Length - 1].ToString() + "dBm";
            pbColorMapLegend.Image = GenerateLegend(SelectedColorMap, pbColorMapLegend.Width, pbColorMapLegend.Height);
        }

        /// <summary>
        /// Reads the range from the selected map, then fills the dictionary with one GetColor call
        /// per integer level in that range.
        /// </summary>
        private void GetMappedColors()
        {
            MinValue = SelectedColorMap.Keys[0];
            MaxValue = SelectedColorMap.Keys[SelectedColorMap.Keys.Length - 1];
            MappedColors.Clear();

            for (short i = MinValue; i <= MaxValue; i++)
                MappedColors.Add(i, SelectedColorMap.GetColor(i));
        }

        private void LblMaxVal_Click(object sender, EventArgs e)
        {
            // The callback reads MinValue when the number is entered, not when the pad opens.
            MyNumPad.Default = MaxValue.ToString();
            MyNumPad.Type = NumPad.NumPadType.IntPad;
            MyNumPad.Title = "Waterfall Maximum Range";
            MyNumPad.Units = "dB";
            MyNumPad.SetOutputIntAction = new Action<int>(value =>
            {
                // UserChangeLimits silently drops values less than 4 dB apart.
                UserChangeLimits(MinValue, (short)value);
            });
            numPadContainer.Show(lblMaxVal);
        }

        private void LblMinVal_Click(object sender, EventArgs e)
        {
            MyNumPad.Default = MinValue.ToString();
            MyNumPad.Type = NumPad.NumPadType.IntPad;
            MyNumPad.Title = "Waterfall Minimum Range";
            MyNumPad.Units = "dB";
            MyNumPad.SetOutputIntAction = new Action<int>(value =>
            {
                UserChangeLimits((short)value, MaxValue);
            });
            numPadContainer.Show(lblMinVal);
        }

        /// <summary>
        /// The pad hides on its Input event; the value itself arrives through SetOutputIntAction.
        /// </summary>
        private void MyNumPad_Input(object sender, DisplayEventArgs e)
        {
            numPadContainer.Hide();
        }

        /// <summary>
        /// Rescales every map to the new range, then rebuilds the dictionary and the legend from
        /// the selected map.
        /// </summary>
        private void ReScaleKeys(short Min, short Max)
        {
            for (int i = 0; i < ColorMaps.Length; i++)
                ColorMaps[i].ReScaleKeys(Min, Max);
            GetMappedColors();
            GenerateLegend();
        }

        private void SgPB_SizeChanged(object sender, EventArgs e)
        {
            UpdateSG();
        }

        private void UserChangeLimits(short min, short max)
        {
            // Reset redraws with the new range, but queued rows keep the colors they were given
            // when created.
            if (min >= max - 3)
                return;
            Reset(min, max);
            UpdateSG();
        }

        /// <summary>
        /// Maps the click's X position to a frequency. A width fraction of 0.5 gives the left edge
        /// plus half the span, which is the center frequency. The marker goes into the first slot
        /// that is off in both trace 0 and trace 1; if every slot is taken, the last slot is
        /// reused. Traces must hold at least two entries.
        /// </summary>
        private void sgPB_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Traces != null && LastRecord != null)
            {
                var percentage = ((double)e.X / Width);
                var scaledCenter = LastRecord.CenterFreq - (LastRecord.Span / 2d);
                var scaledFreq = scaledCenter + (LastRecord.Span * percentage);
                int i;
                for (i = 0; i < Traces[0].Marker.Length; i++)
                    if (!Traces[0].Marker[i].Enabled && !Traces[1].Marker[i].Enabled)
                        break;
                if (i == Traces[0].Marker.Length)
                    i = Traces[0].Marker.Length - 1;
                Traces[0].Marker[i].Enabled = true;
                Traces[0].Marker[i].Frequency = scaledFreq;

                UpdateSG();
            }
        }

        private void pbColorMapLegend_Click(object sender, EventArgs e)
        {
            // The horizontal offset is half the difference between the legend width and 300.
            colorSelectorContainer.Show(pbColorMapLegend, pbColorMapLegend.Location.X + (pbColorMapLegend.Width - 300) / 2, 0);
        }

        /// <summary>
        /// Designer container that the Dispose override releases.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the spectrogram box to fill the control, above a bottom panel with the min/max
        /// labels in one row and the legend strip in the next.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMinVal = new System.Windows.Forms.Label();
            this.lblMaxVal = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pbColorMapLegend = new System.Windows.Forms.PictureBox();
            this.sgPB = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbColorMapLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sgPB)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 147);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(356, 36);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.lblMinVal, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblMaxVal, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(356, 13);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // lblMinVal
            // 
            this.lblMinVal.AutoSize = true;
            this.lblMinVal.BackColor = System.Drawing.Color.White;
            this.lblMinVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinVal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMinVal.Location = new System.Drawing.Point(3, 0);
            this.lblMinVal.Name = "lblMinVal";
            this.lblMinVal.Size = new System.Drawing.Size(172, 13);
            this.lblMinVal.TabIndex = 2;
            this.lblMinVal.Text = "-150 dB";
            this.lblMinVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMinVal.Click += new System.EventHandler(this.LblMinVal_Click);
            // 
            // lblMaxVal
            // 
            this.lblMaxVal.AutoSize = true;
            this.lblMaxVal.BackColor = System.Drawing.Color.White;
            this.lblMaxVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxVal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMaxVal.Location = new System.Drawing.Point(181, 0);
            this.lblMaxVal.Name = "lblMaxVal";
            this.lblMaxVal.Size = new System.Drawing.Size(172, 13);
            this.lblMaxVal.TabIndex = 5;
            this.lblMaxVal.Text = "0 dB";
            this.lblMaxVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblMaxVal.Click += new System.EventHandler(this.LblMaxVal_Click);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.pbColorMapLegend, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(356, 23);
            this.tableLayoutPanel3.TabIndex = 3;
            // 
            // pbColorMapLegend
            // 
            this.pbColorMapLegend.BackColor = System.Drawing.Color.White;
            this.pbColorMapLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbColorMapLegend.Location = new System.Drawing.Point(0, 0);
            this.pbColorMapLegend.Margin = new System.Windows.Forms.Padding(0);
            this.pbColorMapLegend.Name = "pbColorMapLegend";
            this.pbColorMapLegend.Size = new System.Drawing.Size(356, 20);
            this.pbColorMapLegend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbColorMapLegend.TabIndex = 0;
            this.pbColorMapLegend.TabStop = false;
            this.pbColorMapLegend.Click += new System.EventHandler(this.pbColorMapLegend_Click);
            // 
            // sgPB
            // 
            this.sgPB.BackColor = System.Drawing.Color.White;
            this.sgPB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sgPB.Location = new System.Drawing.Point(0, 0);
            this.sgPB.Margin = new System.Windows.Forms.Padding(0);
            this.sgPB.Name = "sgPB";
            this.sgPB.Size = new System.Drawing.Size(356, 147);
            this.sgPB.TabIndex = 2;
            this.sgPB.TabStop = false;
            this.sgPB.SizeChanged += new System.EventHandler(this.SgPB_SizeChanged);
            this.sgPB.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sgPB_MouseClick);
            // 
            // WaterfallView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.sgPB);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WaterfallView";
            this.Size = new System.Drawing.Size(356, 183);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbColorMapLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sgPB)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer-created child controls referenced by the handlers above.
        /// </summary>
        private System.Windows.Forms.PictureBox pbColorMapLegend;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblMinVal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.PictureBox sgPB;
        private System.Windows.Forms.Label lblMaxVal;
    }
}
