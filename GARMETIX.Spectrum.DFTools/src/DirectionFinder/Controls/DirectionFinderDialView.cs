/*
 * Drives a gauge assembled by the designer partial: a 0–360 main scale whose needle and "Bearing"
 * label show direction, two 0–100 side scales whose range bars show signal level and bearing
 * quality, a squelch bar, and text labels looked up by name on the scale that owns them. The
 * constructor must run InitializeComponent before anything else, because every setter reaches the
 * gauge through the aliases it assigns afterwards. Most properties are write-only and change only
 * the display. Gain and VATN depend on GainSettingsVisible having been set first, and
 * BearingQuality styles the needle according to ModulateIndicator at the moment it is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.UI;
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Win.Gauges.Circular;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    public partial class DirectionFinderDialView : UserControl
    {
        private CircularGauge arcGauge;
        private ArcScaleComponent arcMain;
        private ArcScaleComponent arcSignalIndicator;
        private ArcScaleComponent arcQualityIndicator;
        private ArcScaleNeedleComponent arcNeedle;
        private ArcScaleRangeBarComponent arcSignal;
        private ArcScaleRangeBarComponent arcQuality;
        private ArcScaleRangeBarComponent arcSignalSquelch;

        public DirectionFinderDialView()
        {
            InitializeComponent();
            // Spreads the map's keys over 0–100, the range that BearingQuality clamps unique
            // quality into before it calls GetColor.
            indicatorColorMap.ReScaleKeys(0, 89, 90, 100);
            // These aliases are null until InitializeComponent has created the components, so this
            // order matters.
            arcGauge = circularGauge1;
            arcMain = arcScaleComponent1;
            arcNeedle = arcScaleNeedleComponent1;
            arcSignal = arcScaleRangeBarComponent1;
            arcQuality = arcScaleRangeBarComponent2;
            arcSignalSquelch = arcScaleRangeBarComponent3;
            arcSignalIndicator = arcScaleComponent2;
            arcQualityIndicator = arcScaleComponent3;
        }

        /// <summary>
        /// Starts false even though the designer gives the label "RX\nATT", so that text stays on
        /// screen until RxAtt is first assigned.
        /// </summary>
        private bool rxAtt = false;
        public bool RxAtt
        {
            get
            {
                return rxAtt;
            }
            set
            {
                try
                {
                    if (value == true)
                    {
                        // The label is updated before the field, so if the lookup throws, the
                        // exception is swallowed and rxAtt keeps its old value.
                        arcMain.Labels["RX_ATT"].Text = "RX\nATT";
                    }
                    else
                    {
                        arcMain.Labels["RX_ATT"].Text = "";
                    }
                    rxAtt = value;
                }
                catch { };
            }
        }

        private bool gainSettingsVisible = false;
        public bool GainSettingsVisible
        {
            get
            {
                return gainSettingsVisible;
            }
            set
            {
                try
                {
                    if (value == true)
                    {
                        // Showing the settings writes placeholder text. The real values appear
                        // only when Gain and VATN are next assigned.
                        arcMain.Labels["Gain"].Text = "Gain: 00";
                        arcMain.Labels["VATN"].Text = "LO-GAIN";
                    }
                    else
                    {
                        arcMain.Labels["Gain"].Text = "";
                        arcMain.Labels["VATN"].Text = "";
                    }

                    gainSettingsVisible = value;
                }
                catch { };
            }
        }


        /// <summary>
        /// Gain is not stored anywhere. If it is assigned while GainSettingsVisible is false, the
        /// value is lost, and making the settings visible later shows "Gain: 00".
        /// </summary>
        public int Gain
        {
            set
            {
                try
                {
                    if (gainSettingsVisible == true)
                    {
                        arcMain.Labels["Gain"].Text = "Gain: " + value;
                    }
                    else
                    {
                        arcMain.Labels["Gain"].Text = "";
                    }
                }
                catch { };
            }
        }

        public int VATN
        {
            set
            {
                try
                {
                    if (gainSettingsVisible == true)
                    {
                        // Only 1 maps to LO-GAIN. Every other value, including 0 and negative
                        // numbers, shows HI-GAIN.
                        if (value == 1)
                        {
                            arcMain.Labels["VATN"].Text = "LO-GAIN";
                        }
                        else
                        {
                            arcMain.Labels["VATN"].Text = "HI-GAIN";
                        }
                    }
                    else
                    {
                        arcMain.Labels["VATN"].Text = "";
                    }
                }
                catch { };
            }
        }

        public FrequencyClass Bandwidth
        {
            set
            {
                // There is no try block here, so a null value throws out of the setter.
                arcMain.Labels["Bandwidth"].Text = value.ToString();
            }
        }

        public double Bearing
        {
            set
            {
                // wrap to the range from 0 to 360
                while (value < 0) value += 360;
                while (value >= 360) value -= 360;
                // Scales[0] is arcScaleComponent1, the first scale added in the designer, so this
                // moves the needle. For example, -30 wraps to 330 and 725 wraps to 5.
                arcGauge.Scales[0].Value = (float)value;
                arcMain.Labels["Bearing"].Text = string.Format("{0:F1}", value);
            }
        }

        public int BearingQuality
        {
            set
            {
                // Both results are clamped to 0–100, the MaxValue of the quality scale and the
                // range the colour map was rescaled to.
                int normalQuality = Hardware.BearingQualityResolver.ResolveNormalQuality(value);
                int uniqueQuality = Hardware.BearingQualityResolver.ResolveUniqueQuality(value);
                if (normalQuality < 0)
                {
                    normalQuality = 0;
                }
                else if (normalQuality > 100)
                {
                    normalQuality = 100;
                }
                if (uniqueQuality < 0)
                {
                    uniqueQuality = 0;
                }
                else if (uniqueQuality > 100)
                {
                    uniqueQuality = 100;
                }
                arcQuality.Value = normalQuality;
                arcQualityIndicator.Labels["Quality"].Text = normalQuality.ToString("00");
                if (ModulateIndicator == true)
                {
                    // The offset grows as quality falls. Quality 100 gives 85 - 80 = 5, the same
                    // offset the designer and the unmodulated branch use, and quality 0 gives 85.
                    arcNeedle.EndOffset = 85F - (uniqueQuality * .8F);
                    // The hex string goes into the same "Colors[Style1:…;Style2:…]" shader format
                    // the designer uses, so both needle styles get one colour.
                    string quality = HexConverter(indicatorColorMap.GetColor(uniqueQuality));
                    arcNeedle.Shader = new StyleShader("Colors[Style1:" + quality + ";Style2:" + quality + "]");
                }
                else
                {
                    arcNeedle.Shader = new StyleShader("Colors[Style1:DodgerBlue;Style2:DodgerBlue]");
                    arcNeedle.EndOffset = 5F;
                }
            }
        }

        /// <summary>
        /// Drops alpha and writes R, G and B as two uppercase hex digits each. For example, (253,
        /// 64, 44) becomes "#FD402C".
        /// </summary>
        private static string HexConverter(Color c)
        {
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        /// <summary>
        /// Read only inside the BearingQuality setter, so changing it has no visible effect until
        /// BearingQuality is next assigned.
        /// </summary>
        public bool ModulateIndicator { get; set; }

        public bool BearingVisible
        {
            set
            {
                arcNeedle.Renderable = value;
            }
        }

        public FrequencyClass Frequency
        {
            set
            {
                arcMain.Labels["Frequency"].Text = string.Format("{0}", value.ToString());
            }
        }

        public ulong[] Histogram
        {
            set
            {
                // Arrays of any other length are ignored and the old bars stay. A null array
                // throws.
                if (value.Length == 36)
                {
                    ulong max = 0;
                    for (int i = 0; i < 36; i++)
                    {
                        max = max < value[i] ? value[i] : max;
                    }
                    // When every bin is 0, max is 0, so the control clears the bars instead of
                    // dividing by zero.
                    if (max > 0)
                    {
                        for (int i = 0; i < 36; i++)
                        {
                            // Thickness works out to 65·v/max. The largest bin gets offset -35 and
                            // thickness 65, a bin at half the maximum gets -67.5 and 32.5, and an
                            // empty bin gets -100 and 0.
                            float offset = 65.0F * value[i] / max - 100.0F;
                            float thickness = 100 + offset;
                            // Bin i maps to the designer range named (i+1)*10, which spans i*10 to
                            // i*10+10 degrees. For example, bin 0 is "Range10" (0–10) and bin 35
                            // is "Range360".
                            string key = string.Format("Range{0}", (i + 1) * 10);
                            arcMain.Ranges[key].ShapeOffset = offset;
                            arcMain.Ranges[key].StartThickness = thickness;
                            arcMain.Ranges[key].EndThickness = thickness;
                        }
                    }
                    else
                    {
                        ClearHistogram();
                    }
                }
            }
        }

        public DFHardware.IntegrationTimeType IntegrationTime
        {
            set
            {
                // Casts to int, so the label shows the enum's underlying number rather than its
                // name.
                arcMain.Labels["IntTime"].Text = string.Format("{0} ms", ((int)value).ToString());
            }
        }

        public DFHardware.AntennaOrientationType Orientation
        {
            set
            {
                if (value == DFHardware.AntennaOrientationType.Inverted)
                {
                    arcMain.Labels["Orientation"].Text = "▼";
                }
                else
                {
                    arcMain.Labels["Orientation"].Text = "▲";
                }
            }
        }

        public DFHardware.ReceiverModeType ReceiverMode
        {
            set
            {
                // Shows the enum member's name as written in code.
                arcMain.Labels["DemodMode"].Text = value.ToString();
            }
        }

        public int SignalLevel
        {
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 100)
                {
                    value = 100;
                }
                arcSignal.Value = value;
                // "#00" pads to at least two digits, so 7 shows as "07" and 100 as "100".
                arcSignalIndicator.Labels["SigLevel"].Text = value.ToString("#00");
            }
        }

        public int SignalSquelch
        {
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 100)
                {
                    value = 100;
                }
                // The squelch scale runs from 135° to 225°, so each unit is 0.9°. For example, 50
                // gives 180° and 100 gives 225°, the full bar.
                float endAngle = 135F + value * .9F;
                arcSignalSquelch.EndAngle = endAngle;
            }
        }

        public bool TrueNorthMode
        {
            set
            {
                // Both branches blank the other word's letters, whose positions on the top arc
                // mostly overlap. True mode spells TRUE NORTH with numeric cardinal labels, and
                // the other mode spells RELATIVE with F, R, B and L.
                if (value == true)
                {
                    arcMain.Labels["T1"].Text = "T";
                    arcMain.Labels["R1"].Text = "R";
                    arcMain.Labels["U"].Text = "U";
                    arcMain.Labels["E1"].Text = "E";
                    // These keys look up labels on arcMain only. The side scales have their own
                    // labels named "N", "A", "I" and "L", which these lookups do not touch.
                    arcMain.Labels["N"].Text = "N";
                    arcMain.Labels["O"].Text = "O";
                    arcMain.Labels["R2"].Text = "R";
                    arcMain.Labels["T2"].Text = "T";
                    arcMain.Labels["H"].Text = "H";
                    arcMain.Labels["R3"].Text = "";
                    arcMain.Labels["E2"].Text = "";
                    arcMain.Labels["L"].Text = "";
                    arcMain.Labels["A"].Text = "";
                    arcMain.Labels["T3"].Text = "";
                    arcMain.Labels["I"].Text = "";
                    arcMain.Labels["V"].Text = "";
                    arcMain.Labels["E3"].Text = "";
                    // Positions are set in both branches because relative mode moves East and West
                    // to 207 and 44. Without this, switching back would leave the numbers in the
                    // shifted places.
                    arcMain.Labels["LabelNorth"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 45F);
                    arcMain.Labels["LabelNorth"].Text = "0";
                    arcMain.Labels["LabelEast"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(204F, 125F);
                    arcMain.Labels["LabelEast"].Text = "90";
                    arcMain.Labels["LabelSouth"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 205F);
                    arcMain.Labels["LabelSouth"].Text = "180";
                    arcMain.Labels["LabelWest"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(50F, 125F);
                    arcMain.Labels["LabelWest"].Text = "270";
                }
                else
                {
                    arcMain.Labels["T1"].Text = "";
                    arcMain.Labels["R1"].Text = "";
                    arcMain.Labels["U"].Text = "";
                    arcMain.Labels["E1"].Text = "";
                    arcMain.Labels["N"].Text = "";
                    arcMain.Labels["O"].Text = "";
                    arcMain.Labels["R2"].Text = "";
                    arcMain.Labels["T2"].Text = "";
                    arcMain.Labels["H"].Text = "";
                    arcMain.Labels["R3"].Text = "R";
                    arcMain.Labels["E2"].Text = "E";
                    arcMain.Labels["L"].Text = "L";
                    arcMain.Labels["A"].Text = "A";
                    arcMain.Labels["T3"].Text = "T";
                    arcMain.Labels["I"].Text = "I";
                    arcMain.Labels["V"].Text = "V";
                    arcMain.Labels["E3"].Text = "E";
                    arcMain.Labels["LabelNorth"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 45F);
                    arcMain.Labels["LabelNorth"].Text = "F";
                    arcMain.Labels["LabelEast"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(207F, 125F);
                    arcMain.Labels["LabelEast"].Text = "R";
                    arcMain.Labels["LabelSouth"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 205F);
                    arcMain.Labels["LabelSouth"].Text = "B";
                    arcMain.Labels["LabelWest"].Position = new DevExpress.XtraGauges.Core.Base.PointF2D(44F, 125F);
                    arcMain.Labels["LabelWest"].Text = "L";
                }
            }
        }

        /// <summary>
        /// Applies the Histogram formula with every bin at 0: offset -100 and thickness 0 for all
        /// 36 ranges. Histogram also calls this when all its bins are zero.
        /// </summary>
        public void ClearHistogram()
        {
            for (int i = 0; i < 36; i++)
            {
                float offset = -100F;
                float thickness = 100 + offset;
                string key = string.Format("Range{0}", (i + 1) * 10);
                arcMain.Ranges[key].ShapeOffset = offset;
                arcMain.Ranges[key].StartThickness = thickness;
                arcMain.Ranges[key].EndThickness = thickness;
            }
        }
    }
}
