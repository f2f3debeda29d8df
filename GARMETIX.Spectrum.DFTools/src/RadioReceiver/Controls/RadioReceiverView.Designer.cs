namespace GARMETIX.Spectrum.DFTools.RadioReceiver.Controls
{
    public class RadioReceiverView : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGauges.Win.Gauges.Circular.CircularGauge circularGauge1;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent1;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent arcScaleComponent1;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent arcScaleRangeBarComponent1;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent arcScaleComponent2;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent arcScaleRangeBarComponent2;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent arcScaleComponent3;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent arcScaleRangeBarComponent3;
        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent arcScaleComponent4;

        #region Public Members

        public RadioReceiverView()
        {
            this.InitializeComponent();
            this.arcMain = this.arcScaleComponent1;
            this.arcSignal = this.arcScaleRangeBarComponent1;
            this.arcVolume = this.arcScaleRangeBarComponent2;
            this.arcSignalSquelch = this.arcScaleRangeBarComponent3;
            this.arcSignalIndicator = this.arcScaleComponent2;
            this.arcVolumeIndicator = this.arcScaleComponent3;
        }

        #endregion

        #region Dial

        #region Internal Members

        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent arcMain;



        #endregion

        #region Properties

        #region Write

        public GARMETIX.Spectrum.DFTools.Classes.FrequencyClass Frequency
        {
            set
            {
                this.arcMain.Labels["Frequency"].Text = string.Format("{0}", value.ToString());
            }
        }

        public int Volume
        {
            set
            {
                if (value >= 100)
                {
                    value = 99;
                }

                if (value < 0)
                {
                    value = 0;
                }

                this.arcVolume.Value = value;

                this.arcVolumeIndicator.Labels["Volume"].Text = value.ToString("00");
            }
        }

        public bool VolumeVisible
        {
            set
            {
                if (true == value)
                {
                    this.Volume = 100;
                }
                else
                {
                    this.Volume = 0;
                    this.arcVolumeIndicator.Labels["Volume"].Text = "NA";
                }
            }
        }

        public bool IsSquelched
        {
            set
            {                
                if (value == true)
                {
                    this.arcMain.Labels["Squelch"].Text = "Squelch: Open";
                }
                else
                {
                    this.arcMain.Labels["Squelch"].Text = "Squelch: Closed";
                }
            }
        }

        public GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXHardware.DemodModeType ReceiverMode
        {
            set
            {
                this.arcMain.Labels["DemodMode"].Text = value.ToString();
            }
        }

        public GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware.RXHardware.BandwidthType Bandwidth
        {
            set
            {
                switch (value)
                {
                    case Hardware.RXHardware.BandwidthType.kHz3:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "3 kHz";
                        }
                        break;
                    case Hardware.RXHardware.BandwidthType.kHz15:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "15 kHz";
                        }
                        break;
                    case Hardware.RXHardware.BandwidthType.kHz30:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "30 kHz";
                        }
                        break;
                    case Hardware.RXHardware.BandwidthType.kHz110:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "110 kHz";
                        }
                        break;
                    case Hardware.RXHardware.BandwidthType.kHz220:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "220 kHz";
                        }
                        break;
                    case Hardware.RXHardware.BandwidthType.hz500:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "500 Hz";
                        }
                        break;
                    case Hardware.RXHardware.BandwidthType.Fixed:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "BW Fixed";
                        }
                        break;
                    default:
                        {
                            this.arcMain.Labels["Bandwidth"].Text = "15 kHz";
                        }
                        break;
                }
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

                this.arcSignal.Value = value;

                this.arcSignalIndicator.Labels["SigLevel"].Text = value.ToString("#00");
            }
        }

        /// <summary>
        /// Set Signal Squelch
        /// </summary>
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

                float endAngle = ((135.0f) + (value * 0.9f));
                this.arcSignalSquelch.EndAngle = endAngle;
            }
        }



        #endregion

        #endregion

        #endregion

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
            this.rxDial = new DevExpress.XtraGauges.Win.GaugeControl();
            this.circularGauge1 = new DevExpress.XtraGauges.Win.Gauges.Circular.CircularGauge();
            this.arcScaleComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel4 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel5 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel6 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel7 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ArcScaleRange arcScaleRange1 = new DevExpress.XtraGauges.Core.Model.ArcScaleRange();
            DevExpress.XtraGauges.Core.Model.ArcScaleRange arcScaleRange2 = new DevExpress.XtraGauges.Core.Model.ArcScaleRange();
            DevExpress.XtraGauges.Core.Model.ArcScaleRange arcScaleRange3 = new DevExpress.XtraGauges.Core.Model.ArcScaleRange();
            DevExpress.XtraGauges.Core.Model.ArcScaleRange arcScaleRange4 = new DevExpress.XtraGauges.Core.Model.ArcScaleRange();
            DevExpress.XtraGauges.Core.Model.ArcScaleRange arcScaleRange5 = new DevExpress.XtraGauges.Core.Model.ArcScaleRange();
            this.arcScaleComponent2 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel8 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel9 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel10 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel11 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel12 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel13 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel14 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            this.arcScaleComponent3 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel15 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel16 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel17 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel18 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel19 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel20 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            DevExpress.XtraGauges.Core.Model.ScaleLabel scaleLabel21 = new DevExpress.XtraGauges.Core.Model.ScaleLabel();
            this.arcScaleComponent4 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            this.arcScaleBackgroundLayerComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleBackgroundLayerComponent();
            this.arcScaleRangeBarComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent();
            this.arcScaleRangeBarComponent2 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent();
            this.arcScaleRangeBarComponent3 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent();
            ((System.ComponentModel.ISupportInitialize)(this.circularGauge1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent3)).BeginInit();
            this.SuspendLayout();
            // 
            // rxDial
            // 
            this.rxDial.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rxDial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rxDial.Gauges.AddRange(new DevExpress.XtraGauges.Base.IGauge[] {
            this.circularGauge1});
            this.rxDial.LayoutPadding = new DevExpress.XtraGauges.Core.Base.Thickness(3, 3, 3, -15);
            this.rxDial.Location = new System.Drawing.Point(0, 0);
            this.rxDial.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rxDial.Name = "dfDial";
            this.rxDial.Size = new System.Drawing.Size(488, 452);
            this.rxDial.TabIndex = 6;
            // 
            // circularGauge1
            // 
            this.circularGauge1.BackgroundLayers.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleBackgroundLayerComponent[] {
            this.arcScaleBackgroundLayerComponent1});
            this.circularGauge1.Bounds = new System.Drawing.Rectangle(3, 3, 482, 464);
            this.circularGauge1.Name = "circularGauge1";
            this.circularGauge1.RangeBars.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent[] {
            this.arcScaleRangeBarComponent1,
            this.arcScaleRangeBarComponent2,
            this.arcScaleRangeBarComponent3});
            this.circularGauge1.Scales.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent[] {
            this.arcScaleComponent1,
            this.arcScaleComponent2,
            this.arcScaleComponent3,
            this.arcScaleComponent4});
            // 
            // arcScaleComponent1
            // 
            this.arcScaleComponent1.AppearanceMajorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceMajorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceMinorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceMinorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceTickmarkText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.arcScaleComponent1.AppearanceTickmarkText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            this.arcScaleComponent1.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.arcScaleComponent1.EndAngle = 270F;
            scaleLabel4.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel4.AppearanceText.Format = new DevExpress.XtraGauges.Core.Drawing.StringFormatObject(System.Drawing.StringAlignment.Far, System.Drawing.StringAlignment.Center, System.Drawing.StringTrimming.None, System.Drawing.StringFormatFlags.NoClip);
            scaleLabel4.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel4.FormatString = "{0}";
            scaleLabel4.Name = "Bandwidth";
            scaleLabel4.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(216F, 11.5F);
            scaleLabel4.Size = new System.Drawing.SizeF(80F, 20F);
            scaleLabel4.Text = "150 kHz";
            scaleLabel5.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel5.AppearanceText.Format = new DevExpress.XtraGauges.Core.Drawing.StringFormatObject(System.Drawing.StringAlignment.Far, System.Drawing.StringAlignment.Center, System.Drawing.StringTrimming.None, System.Drawing.StringFormatFlags.NoClip);
            scaleLabel5.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel5.FormatString = "{0}";
            scaleLabel5.Name = "DemodMode";
            scaleLabel5.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(231F, 26F);
            scaleLabel5.Size = new System.Drawing.SizeF(50F, 20F);
            scaleLabel5.Text = "FMW";
            scaleLabel6.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel6.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel6.FormatString = "{0}";
            scaleLabel6.Name = "Frequency";
            scaleLabel6.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 155F);
            scaleLabel6.Size = new System.Drawing.SizeF(150F, 20F);
            scaleLabel6.Text = "000.000000 MHz";
            scaleLabel7.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel7.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel7.FormatString = "{0}";
            scaleLabel7.Name = "Squelch";
            scaleLabel7.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 175F);
            scaleLabel7.Size = new System.Drawing.SizeF(150F, 20F);
            scaleLabel7.Text = "Squelch Open";
            this.arcScaleComponent1.Labels.AddRange(new DevExpress.XtraGauges.Core.Model.ILabel[] {
            scaleLabel4,
            scaleLabel5,
            scaleLabel6,
            scaleLabel7});
            this.arcScaleComponent1.MajorTickCount = 0;
            this.arcScaleComponent1.MajorTickmark.FormatString = "{0:F0}";
            this.arcScaleComponent1.MajorTickmark.ShapeOffset = -11F;
            this.arcScaleComponent1.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Dash;
            this.arcScaleComponent1.MajorTickmark.ShowLast = false;
            this.arcScaleComponent1.MajorTickmark.ShowText = false;
            this.arcScaleComponent1.MajorTickmark.TextOffset = -24F;
            this.arcScaleComponent1.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            this.arcScaleComponent1.MaxValue = 360F;
            this.arcScaleComponent1.MinorTickCount = 0;
            this.arcScaleComponent1.MinorTickmark.ShapeOffset = -5F;
            this.arcScaleComponent1.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Rectangle2;
            this.arcScaleComponent1.Name = "arcMain";
            arcScaleRange1.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#FEFFFF");
            arcScaleRange1.EndThickness = 22F;
            arcScaleRange1.EndValue = 225F;
            arcScaleRange1.Name = "BezelWhite";
            arcScaleRange1.ShapeOffset = 27F;
            arcScaleRange1.StartThickness = 22F;
            arcScaleRange1.StartValue = 135F;
            arcScaleRange2.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#FEFFFF");
            arcScaleRange2.EndThickness = 24F;
            arcScaleRange2.EndValue = -45F;
            arcScaleRange2.Name = "BezelWhiteTop";
            arcScaleRange2.ShapeOffset = 27F;
            arcScaleRange2.StartThickness = 24F;
            arcScaleRange2.StartValue = 45F;
            arcScaleRange3.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            arcScaleRange3.EndThickness = 5F;
            arcScaleRange3.EndValue = 315F;
            arcScaleRange3.Name = "BezelInner";
            arcScaleRange3.ShapeOffset = 7F;
            arcScaleRange3.StartThickness = 5F;
            arcScaleRange3.StartValue = -45F;
            arcScaleRange4.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            arcScaleRange4.EndThickness = 5F;
            arcScaleRange4.EndValue = 45F;
            arcScaleRange4.Name = "BezelOuterQuality";
            arcScaleRange4.ShapeOffset = 28F;
            arcScaleRange4.StartThickness = 5F;
            arcScaleRange4.StartValue = 135F;
            arcScaleRange5.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            arcScaleRange5.EndThickness = 5F;
            arcScaleRange5.EndValue = 315F;
            arcScaleRange5.Name = "BezelOuterSignal";
            arcScaleRange5.ShapeOffset = 28F;
            arcScaleRange5.StartThickness = 5F;
            arcScaleRange5.StartValue = 225F;
            this.arcScaleComponent1.Ranges.AddRange(new DevExpress.XtraGauges.Core.Model.IRange[] {
            arcScaleRange1,
            arcScaleRange2,
            arcScaleRange3,
            arcScaleRange4,
            arcScaleRange5});
            this.arcScaleComponent1.StartAngle = -90F;
            this.arcScaleComponent1.Value = 60F;
            // 
            // arcScaleComponent2
            // 
            this.arcScaleComponent2.AppearanceMajorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceMajorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceMinorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceMinorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceTickmarkText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.arcScaleComponent2.AppearanceTickmarkText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.arcScaleComponent2.EndAngle = 225F;
            scaleLabel8.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel8.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel8.FormatString = "{0}";
            scaleLabel8.Name = "S";
            scaleLabel8.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(19F, 81.5F);
            scaleLabel8.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel8.Text = "S";
            scaleLabel8.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel9.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel9.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel9.FormatString = "{0}";
            scaleLabel9.Name = "I";
            scaleLabel9.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(13.3F, 98.6F);
            scaleLabel9.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel9.Text = "I";
            scaleLabel9.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel10.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel10.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel10.FormatString = "{0}";
            scaleLabel10.Name = "G";
            scaleLabel10.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(10.5F, 116.4F);
            scaleLabel10.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel10.Text = "G";
            scaleLabel10.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel11.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel11.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel11.FormatString = "{0}";
            scaleLabel11.Name = "N";
            scaleLabel11.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(10.5F, 134.5F);
            scaleLabel11.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel11.Text = "N";
            scaleLabel11.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel12.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel12.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel12.FormatString = "{0}";
            scaleLabel12.Name = "A";
            scaleLabel12.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(13.4F, 152.5F);
            scaleLabel12.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel12.Text = "A";
            scaleLabel12.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel13.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel13.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel13.FormatString = "{0}";
            scaleLabel13.Name = "L";
            scaleLabel13.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(18.5F, 169.5F);
            scaleLabel13.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel13.Text = "L";
            scaleLabel13.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel14.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel14.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel14.FormatString = "{0}";
            scaleLabel14.Name = "SigLevel";
            scaleLabel14.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(47.8F, 216F);
            scaleLabel14.Size = new System.Drawing.SizeF(40F, 5F);
            scaleLabel14.Text = "00";
            scaleLabel14.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            this.arcScaleComponent2.Labels.AddRange(new DevExpress.XtraGauges.Core.Model.ILabel[] {
            scaleLabel8,
            scaleLabel9,
            scaleLabel10,
            scaleLabel11,
            scaleLabel12,
            scaleLabel13,
            scaleLabel14});
            this.arcScaleComponent2.MajorTickCount = 2;
            this.arcScaleComponent2.MajorTickmark.FormatString = "{0:F0}";
            this.arcScaleComponent2.MajorTickmark.ShapeOffset = 2F;
            this.arcScaleComponent2.MajorTickmark.ShapeScale = new DevExpress.XtraGauges.Core.Base.FactorF2D(3.7F, 3.7F);
            this.arcScaleComponent2.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Rectangle2;
            this.arcScaleComponent2.MajorTickmark.ShowText = false;
            this.arcScaleComponent2.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.RightToLeft;
            this.arcScaleComponent2.MaxValue = 100F;
            this.arcScaleComponent2.MinorTickCount = 9;
            this.arcScaleComponent2.MinorTickmark.ShapeOffset = 16F;
            this.arcScaleComponent2.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Rectangle2;
            this.arcScaleComponent2.Name = "arcScaleSignalMarks";
            this.arcScaleComponent2.StartAngle = 135F;
            this.arcScaleComponent2.ZOrder = -1;
            // 
            // arcScaleComponent3
            // 
            this.arcScaleComponent3.AppearanceMajorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceMajorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceMinorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceMinorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceTickmarkText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.arcScaleComponent3.AppearanceTickmarkText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            this.arcScaleComponent3.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.arcScaleComponent3.EndAngle = -45F;
            scaleLabel15.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel15.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel15.FormatString = "{0}";
            scaleLabel15.Name = "V";
            scaleLabel15.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(231.8F, 81.5F);
            scaleLabel15.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel15.Text = "V";
            scaleLabel15.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel16.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel16.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel16.FormatString = "{0}";
            scaleLabel16.Name = "O";
            scaleLabel16.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(237.2F, 98.8F);
            scaleLabel16.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel16.Text = "O";
            scaleLabel16.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel17.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel17.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel17.FormatString = "{0}";
            scaleLabel17.Name = "L";
            scaleLabel17.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(239.5F, 116.5F);
            scaleLabel17.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel17.Text = "L";
            scaleLabel17.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel18.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel18.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel18.FormatString = "{0}";
            scaleLabel18.Name = "U";
            scaleLabel18.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(239.5F, 134.7F);
            scaleLabel18.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel18.Text = "U";
            scaleLabel18.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel19.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel19.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel19.FormatString = "{0}";
            scaleLabel19.Name = "M";
            scaleLabel19.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(237F, 152.4F);
            scaleLabel19.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel19.Text = "M";
            scaleLabel19.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel20.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel20.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel20.FormatString = "{0}";
            scaleLabel20.Name = "E";
            scaleLabel20.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(231F, 169.3F);
            scaleLabel20.Size = new System.Drawing.SizeF(5F, 5F);
            scaleLabel20.Text = "E";
            scaleLabel20.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            scaleLabel21.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            scaleLabel21.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            scaleLabel21.FormatString = "{0}";
            scaleLabel21.Name = "Volume";
            scaleLabel21.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(202.5F, 216F);
            scaleLabel21.Size = new System.Drawing.SizeF(40F, 5F);
            scaleLabel21.Text = "NA";
            scaleLabel21.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            this.arcScaleComponent3.Labels.AddRange(new DevExpress.XtraGauges.Core.Model.ILabel[] {
            scaleLabel15,
            scaleLabel16,
            scaleLabel17,
            scaleLabel18,
            scaleLabel19,
            scaleLabel20,
            scaleLabel21});
            this.arcScaleComponent3.MajorTickCount = 2;
            this.arcScaleComponent3.MajorTickmark.FormatString = "{0:F0}";
            this.arcScaleComponent3.MajorTickmark.ShapeOffset = 2F;
            this.arcScaleComponent3.MajorTickmark.ShapeScale = new DevExpress.XtraGauges.Core.Base.FactorF2D(3.7F, 3.7F);
            this.arcScaleComponent3.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Rectangle2;
            this.arcScaleComponent3.MajorTickmark.ShowText = false;
            this.arcScaleComponent3.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.RightToLeft;
            this.arcScaleComponent3.MaxValue = 100F;
            this.arcScaleComponent3.MinorTickCount = 9;
            this.arcScaleComponent3.MinorTickmark.ShapeOffset = 16F;
            this.arcScaleComponent3.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Rectangle2;
            this.arcScaleComponent3.Name = "arcScaleQualityMarks";
            this.arcScaleComponent3.StartAngle = 45F;
            this.arcScaleComponent3.ZOrder = -1;
            // 
            // arcScaleComponent4
            // 
            this.arcScaleComponent4.AppearanceMajorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent4.AppearanceMajorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#767E92");
            this.arcScaleComponent4.AppearanceMinorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent4.AppearanceMinorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent4.AppearanceTickmarkText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.arcScaleComponent4.AppearanceTickmarkText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#767E92");
            this.arcScaleComponent4.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.arcScaleComponent4.EndAngle = 225F;
            this.arcScaleComponent4.MajorTickCount = 2;
            this.arcScaleComponent4.MajorTickmark.FormatString = "{0:F0}";
            this.arcScaleComponent4.MajorTickmark.ShapeOffset = 2F;
            this.arcScaleComponent4.MajorTickmark.ShapeScale = new DevExpress.XtraGauges.Core.Base.FactorF2D(3.5F, 3.7F);
            this.arcScaleComponent4.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Rectangle2;
            this.arcScaleComponent4.MajorTickmark.ShowFirst = false;
            this.arcScaleComponent4.MajorTickmark.ShowText = false;
            this.arcScaleComponent4.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.RightToLeft;
            this.arcScaleComponent4.MaxValue = 100F;
            this.arcScaleComponent4.MinorTickCount = 0;
            this.arcScaleComponent4.MinorTickmark.ShapeOffset = 16F;
            this.arcScaleComponent4.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Rectangle2;
            this.arcScaleComponent4.Name = "arcScaleSignalSquelchMarks";
            this.arcScaleComponent4.StartAngle = 135F;
            this.arcScaleComponent4.Value = 100F;
            this.arcScaleComponent4.ZOrder = -1;
            // 
            // arcScaleBackgroundLayerComponent1
            // 
            this.arcScaleBackgroundLayerComponent1.ArcScale = this.arcScaleComponent1;
            this.arcScaleBackgroundLayerComponent1.Name = "bg";
            this.arcScaleBackgroundLayerComponent1.ShapeType = DevExpress.XtraGauges.Core.Model.BackgroundLayerShapeType.CircularSector360;
            this.arcScaleBackgroundLayerComponent1.ZOrder = 1000;
            // 
            // arcScaleRangeBarComponent1
            // 
            this.arcScaleRangeBarComponent1.AppearanceRangeBar.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.LinearGradientBrushObject("Geometry[Start:0, 4.64;End:0, 1.15] Colors[Start:Red;End:LawnGreen]"
                        + ""
                        + "");
            this.arcScaleRangeBarComponent1.ArcScale = this.arcScaleComponent2;
            this.arcScaleRangeBarComponent1.EndOffset = -24F;
            this.arcScaleRangeBarComponent1.Name = "arcSignal";
            this.arcScaleRangeBarComponent1.StartOffset = 106F;
            this.arcScaleRangeBarComponent1.ZOrder = 100;
            // 
            // arcScaleRangeBarComponent2
            // 
            this.arcScaleRangeBarComponent2.AppearanceRangeBar.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.LinearGradientBrushObject("Geometry[Start:0, 4.64;End:0, 1.15] Colors[Start:Red;End:LawnGreen]"
                        + ""
                        + "");
            this.arcScaleRangeBarComponent2.ArcScale = this.arcScaleComponent3;
            this.arcScaleRangeBarComponent2.EndOffset = -24F;
            this.arcScaleRangeBarComponent2.Name = "arcQuality";
            this.arcScaleRangeBarComponent2.StartOffset = 106F;
            this.arcScaleRangeBarComponent2.ZOrder = 100;
            // 
            // arcScaleRangeBarComponent3
            // 
            this.arcScaleRangeBarComponent3.AppearanceRangeBar.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#9DA3B0");
            this.arcScaleRangeBarComponent3.ArcScale = this.arcScaleComponent4;
            this.arcScaleRangeBarComponent3.EndOffset = -20F;
            this.arcScaleRangeBarComponent3.Name = "arcSignalSquelch";
            this.arcScaleRangeBarComponent3.StartOffset = 110F;
            this.arcScaleRangeBarComponent3.Value = 100F;
            this.arcScaleRangeBarComponent3.ZOrder = 100;
            // 
            // RadioReceiverView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rxDial);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "RadioReceiverView";
            this.Size = new System.Drawing.Size(488, 452);
            ((System.ComponentModel.ISupportInitialize)(this.circularGauge1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent arcSignalIndicator;

        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent arcVolumeIndicator;

        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent arcSignal;

        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent arcVolume;

        private DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent arcSignalSquelch;

        private DevExpress.XtraGauges.Win.GaugeControl rxDial;
    }
}
