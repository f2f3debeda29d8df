namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    using DevExpress.XtraGauges.Base;
    using DevExpress.XtraGauges.Core.Base;
    using DevExpress.XtraGauges.Core.Drawing;
    using DevExpress.XtraGauges.Core.Model;
    using DevExpress.XtraGauges.Win;
    using DevExpress.XtraGauges.Win.Base;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraGauges.Win.Gauges.Circular;
    using GARMETIX.Spectrum.UI;
    using GARMETIX.Spectrum.DFTools.Classes;
    using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;

    partial class DirectionFinderDialView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private GaugeControl dfDial;
        private CircularGauge circularGauge1;
        private ArcScaleBackgroundLayerComponent arcScaleBackgroundLayerComponent1;
        private ArcScaleComponent arcScaleComponent1;
        private ArcScaleNeedleComponent arcScaleNeedleComponent1;
        private ArcScaleRangeBarComponent arcScaleRangeBarComponent1;
        private ArcScaleComponent arcScaleComponent2;
        private ArcScaleRangeBarComponent arcScaleRangeBarComponent2;
        private ArcScaleComponent arcScaleComponent3;
        private ArcScaleRangeBarComponent arcScaleRangeBarComponent3;
        private ArcScaleComponent arcScaleComponent4;
        private ArcScaleSpindleCapComponent arcScaleSpindleCapComponent1;
        
        private ColorMapShort indicatorColorMap = new ColorMapShort(Color.DodgerBlue, Color.DodgerBlue, Color.FromArgb(253, 64, 44), Color.FromArgb(253, 64, 44));



        private void InitializeComponent()
        {
            this.dfDial = new DevExpress.XtraGauges.Win.GaugeControl();
            this.circularGauge1 = new DevExpress.XtraGauges.Win.Gauges.Circular.CircularGauge();
            this.arcScaleComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            this.arcScaleComponent2 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            this.arcScaleComponent3 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            this.arcScaleComponent4 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent();
            this.arcScaleBackgroundLayerComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleBackgroundLayerComponent();
            this.arcScaleNeedleComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleNeedleComponent();
            this.arcScaleRangeBarComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent();
            this.arcScaleRangeBarComponent2 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent();
            this.arcScaleRangeBarComponent3 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent();
            this.arcScaleSpindleCapComponent1 = new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleSpindleCapComponent();

            ((System.ComponentModel.ISupportInitialize)(this.circularGauge1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent1)).BeginInit();
            this.SuspendLayout();

            this.dfDial.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dfDial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dfDial.Gauges.AddRange(new DevExpress.XtraGauges.Base.IGauge[] { this.circularGauge1 });
            this.dfDial.LayoutPadding = new DevExpress.XtraGauges.Core.Base.Thickness(3, 3, 3, -15);
            this.dfDial.Location = new System.Drawing.Point(0, 0);
            this.dfDial.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dfDial.Name = "dfDial";
            this.dfDial.Size = new System.Drawing.Size(488, 452);
            this.dfDial.TabIndex = 6;

            this.circularGauge1.BackgroundLayers.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleBackgroundLayerComponent[] { this.arcScaleBackgroundLayerComponent1 });
            this.circularGauge1.Bounds = new System.Drawing.Rectangle(3, 3, 482, 464);
            this.circularGauge1.Name = "circularGauge1";
            this.circularGauge1.Needles.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleNeedleComponent[] { this.arcScaleNeedleComponent1 });
            this.circularGauge1.RangeBars.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleRangeBarComponent[] {
            this.arcScaleRangeBarComponent1,
            this.arcScaleRangeBarComponent2,
            this.arcScaleRangeBarComponent3});
            this.circularGauge1.Scales.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent[] {
            this.arcScaleComponent1,
            this.arcScaleComponent2,
            this.arcScaleComponent3,
            this.arcScaleComponent4});
            this.circularGauge1.SpindleCaps.AddRange(new DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleSpindleCapComponent[] { this.arcScaleSpindleCapComponent1 });

            this.arcScaleComponent1.AppearanceMajorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceMajorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceMinorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceMinorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent1.AppearanceTickmarkText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.arcScaleComponent1.AppearanceTickmarkText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            this.arcScaleComponent1.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.arcScaleComponent1.EndAngle = 270F;
            ScaleLabel label16_1 = new ScaleLabel();
            label16_1.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_1.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_1.FormatString = "{0}";
            label16_1.Name = "LabelNorth";
            label16_1.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 45F);
            label16_1.Text = "0";
            ScaleLabel label16_2 = new ScaleLabel();
            label16_2.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_2.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_2.FormatString = "{0}";
            label16_2.Name = "LabelEast";
            label16_2.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(204F, 125F);
            label16_2.Text = "90";
            ScaleLabel label16_3 = new ScaleLabel();
            label16_3.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_3.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_3.FormatString = "{0}";
            label16_3.Name = "LabelSouth";
            label16_3.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 205F);
            label16_3.Text = "180";
            ScaleLabel label16_4 = new ScaleLabel();
            label16_4.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_4.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_4.FormatString = "{0}";
            label16_4.Name = "LabelWest";
            label16_4.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(50F, 125F);
            label16_4.Text = "270";
            ScaleLabel label16_5 = new ScaleLabel();
            label16_5.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_5.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_5.FormatString = "{0}";
            label16_5.Name = "T1";
            label16_5.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(85.5F, 18F);
            label16_5.Size = new System.Drawing.SizeF(5F, 5F);
            label16_5.Text = "T";
            label16_5.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_6 = new ScaleLabel();
            label16_6.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_6.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_6.FormatString = "{0}";
            label16_6.Name = "R1";
            label16_6.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(94F, 15.1F);
            label16_6.Size = new System.Drawing.SizeF(5F, 5F);
            label16_6.Text = "R";
            label16_6.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_7 = new ScaleLabel();
            label16_7.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_7.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_7.FormatString = "{0}";
            label16_7.Name = "U";
            label16_7.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(103F, 13.2F);
            label16_7.Size = new System.Drawing.SizeF(5F, 5F);
            label16_7.Text = "U";
            label16_7.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_8 = new ScaleLabel();
            label16_8.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_8.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_8.FormatString = "{0}";
            label16_8.Name = "E1";
            label16_8.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(111F, 12F);
            label16_8.Size = new System.Drawing.SizeF(5F, 5F);
            label16_8.Text = "E";
            label16_8.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_9 = new ScaleLabel();
            label16_9.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_9.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_9.FormatString = "{0}";
            label16_9.Name = "N";
            label16_9.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(130F, 11F);
            label16_9.Size = new System.Drawing.SizeF(5F, 5F);
            label16_9.Text = "N";
            label16_9.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_10 = new ScaleLabel();
            label16_10.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_10.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_10.FormatString = "{0}";
            label16_10.Name = "O";
            label16_10.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(139.5F, 11.8F);
            label16_10.Size = new System.Drawing.SizeF(5F, 5F);
            label16_10.Text = "O";
            label16_10.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_11 = new ScaleLabel();
            label16_11.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_11.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_11.FormatString = "{0}";
            label16_11.Name = "R2";
            label16_11.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(148.6F, 13.2F);
            label16_11.Size = new System.Drawing.SizeF(5F, 5F);
            label16_11.Text = "R";
            label16_11.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_12 = new ScaleLabel();
            label16_12.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_12.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_12.FormatString = "{0}";
            label16_12.Name = "T2";
            label16_12.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(157F, 15.2F);
            label16_12.Size = new System.Drawing.SizeF(5F, 5F);
            label16_12.Text = "T";
            label16_12.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_13 = new ScaleLabel();
            label16_13.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_13.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_13.FormatString = "{0}";
            label16_13.Name = "H";
            label16_13.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(165.4F, 17.9F);
            label16_13.Size = new System.Drawing.SizeF(5F, 5F);
            label16_13.Text = "H";
            label16_13.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_14 = new ScaleLabel();
            label16_14.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_14.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_14.FormatString = "{0}";
            label16_14.Name = "R3";
            label16_14.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(94F, 15.1F);
            label16_14.Size = new System.Drawing.SizeF(5F, 5F);
            label16_14.Text = "R";
            label16_14.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_15 = new ScaleLabel();
            label16_15.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_15.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_15.FormatString = "{0}";
            label16_15.Name = "E2";
            label16_15.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(103F, 13.2F);
            label16_15.Size = new System.Drawing.SizeF(5F, 5F);
            label16_15.Text = "E";
            label16_15.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_16 = new ScaleLabel();
            label16_16.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_16.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_16.FormatString = "{0}";
            label16_16.Name = "L";
            label16_16.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(111F, 12F);
            label16_16.Size = new System.Drawing.SizeF(5F, 5F);
            label16_16.Text = "L";
            label16_16.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_17 = new ScaleLabel();
            label16_17.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_17.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_17.FormatString = "{0}";
            label16_17.Name = "A";
            label16_17.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(121F, 11F);
            label16_17.Size = new System.Drawing.SizeF(5F, 5F);
            label16_17.Text = "A";
            label16_17.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_18 = new ScaleLabel();
            label16_18.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_18.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_18.FormatString = "{0}";
            label16_18.Name = "T3";
            label16_18.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(130F, 11F);
            label16_18.Size = new System.Drawing.SizeF(5F, 5F);
            label16_18.Text = "T";
            label16_18.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_19 = new ScaleLabel();
            label16_19.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_19.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_19.FormatString = "{0}";
            label16_19.Name = "I";
            label16_19.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(139.5F, 11.8F);
            label16_19.Size = new System.Drawing.SizeF(5F, 5F);
            label16_19.Text = "I";
            label16_19.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_20 = new ScaleLabel();
            label16_20.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_20.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_20.FormatString = "{0}";
            label16_20.Name = "V";
            label16_20.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(148.6F, 13.2F);
            label16_20.Size = new System.Drawing.SizeF(5F, 5F);
            label16_20.Text = "V";
            label16_20.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_21 = new ScaleLabel();
            label16_21.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_21.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_21.FormatString = "{0}";
            label16_21.Name = "E3";
            label16_21.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(157F, 15.2F);
            label16_21.Size = new System.Drawing.SizeF(5F, 5F);
            label16_21.Text = "E";
            label16_21.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            ScaleLabel label16_22 = new ScaleLabel();
            label16_22.AppearanceText.Font = new System.Drawing.Font("Tahoma", 25F, System.Drawing.FontStyle.Bold);
            label16_22.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_22.FormatString = "{0}";
            label16_22.Name = "Orientation";
            label16_22.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(239F, 222F);
            label16_22.Size = new System.Drawing.SizeF(20F, 20F);
            label16_22.Text = "▲";
            ScaleLabel label16_23 = new ScaleLabel();
            label16_23.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_23.AppearanceText.Format = new DevExpress.XtraGauges.Core.Drawing.StringFormatObject(System.Drawing.StringAlignment.Far, System.Drawing.StringAlignment.Center, System.Drawing.StringTrimming.None, System.Drawing.StringFormatFlags.NoClip);
            label16_23.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_23.FormatString = "{0}";
            label16_23.Name = "Bandwidth";
            label16_23.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(216F, 11.5F);
            label16_23.Size = new System.Drawing.SizeF(80F, 20F);
            label16_23.Text = "150 kHz";
            ScaleLabel label16_24 = new ScaleLabel();
            label16_24.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_24.AppearanceText.Format = new DevExpress.XtraGauges.Core.Drawing.StringFormatObject(System.Drawing.StringAlignment.Far, System.Drawing.StringAlignment.Center, System.Drawing.StringTrimming.None, System.Drawing.StringFormatFlags.NoClip);
            label16_24.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_24.FormatString = "{0}";
            label16_24.Name = "DemodMode";
            label16_24.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(231F, 26F);
            label16_24.Size = new System.Drawing.SizeF(50F, 20F);
            label16_24.Text = "FMW";
            ScaleLabel label16_25 = new ScaleLabel();
            label16_25.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_25.AppearanceText.Format = new DevExpress.XtraGauges.Core.Drawing.StringFormatObject(System.Drawing.StringAlignment.Near, System.Drawing.StringAlignment.Center, System.Drawing.StringTrimming.None, System.Drawing.StringFormatFlags.NoClip);
            label16_25.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_25.FormatString = "{0}";
            label16_25.Name = "IntTime";
            label16_25.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(33F, 11.5F);
            label16_25.Size = new System.Drawing.SizeF(80F, 20F);
            label16_25.Text = "1000 ms";
            ScaleLabel label16_26 = new ScaleLabel();
            label16_26.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_26.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_26.FormatString = "{0}";
            label16_26.Name = "Frequency";
            label16_26.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 155F);
            label16_26.Size = new System.Drawing.SizeF(150F, 20F);
            label16_26.Text = "000.000000 MHz";
            ScaleLabel label16_27 = new ScaleLabel();
            label16_27.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_27.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_27.FormatString = "{0}";
            label16_27.Name = "Bearing";
            label16_27.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 175F);
            label16_27.Size = new System.Drawing.SizeF(150F, 20F);
            label16_27.Text = "000.0";
            ScaleLabel label16_28 = new ScaleLabel();
            label16_28.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_28.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_28.FormatString = "{0}";
            label16_28.Name = "Gain";
            label16_28.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 75F);
            label16_28.Size = new System.Drawing.SizeF(200F, 20F);
            label16_28.Text = "Gain: 08";
            ScaleLabel label16_29 = new ScaleLabel();
            label16_29.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_29.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_29.FormatString = "{0}";
            label16_29.Name = "VATN";
            label16_29.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 95F);
            label16_29.Size = new System.Drawing.SizeF(200F, 20F);
            label16_29.Text = "LGAIN (12dB)";
            ScaleLabel label16_30 = new ScaleLabel();
            label16_30.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_30.AppearanceText.Format = new DevExpress.XtraGauges.Core.Drawing.StringFormatObject(System.Drawing.StringAlignment.Near, System.Drawing.StringAlignment.Center, System.Drawing.StringTrimming.None, System.Drawing.StringFormatFlags.NoClip);
            label16_30.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_30.FormatString = "{0}";
            label16_30.Name = "RX_ATT";
            label16_30.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(33F, 218F);
            label16_30.Size = new System.Drawing.SizeF(80F, 20F);
            label16_30.Text = "RX\nATT";
            this.arcScaleComponent1.Labels.AddRange(new DevExpress.XtraGauges.Core.Model.ILabel[] {
            label16_1,
            label16_2,
            label16_3,
            label16_4,
            label16_5,
            label16_6,
            label16_7,
            label16_8,
            label16_9,
            label16_10,
            label16_11,
            label16_12,
            label16_13,
            label16_14,
            label16_15,
            label16_16,
            label16_17,
            label16_18,
            label16_19,
            label16_20,
            label16_21,
            label16_22,
            label16_23,
            label16_24,
            label16_25,
            label16_26,
            label16_27,
            label16_28,
            label16_29,
            label16_30});
            this.arcScaleComponent1.MajorTickCount = 9;
            this.arcScaleComponent1.MajorTickmark.FormatString = "{0:F0}";
            this.arcScaleComponent1.MajorTickmark.ShapeOffset = -11F;
            this.arcScaleComponent1.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.RoundRectangle;
            this.arcScaleComponent1.MajorTickmark.ShowLast = false;
            this.arcScaleComponent1.MajorTickmark.ShowText = false;
            this.arcScaleComponent1.MajorTickmark.TextOffset = -24F;
            this.arcScaleComponent1.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.BottomToTop;
            this.arcScaleComponent1.MaxValue = 360F;
            this.arcScaleComponent1.MinorTickCount = 2;
            this.arcScaleComponent1.MinorTickmark.ShapeOffset = -5F;
            this.arcScaleComponent1.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Pear;
            this.arcScaleComponent1.Name = "arcMain";
            ArcScaleRange arcScaleRange1_1 = new ArcScaleRange();
            arcScaleRange1_1.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#FEFFFF");
            arcScaleRange1_1.EndThickness = 22F;
            arcScaleRange1_1.EndValue = 225F;
            arcScaleRange1_1.Name = "BezelWhite";
            arcScaleRange1_1.ShapeOffset = 27F;
            arcScaleRange1_1.StartThickness = 22F;
            arcScaleRange1_1.StartValue = 135F;
            ArcScaleRange arcScaleRange1_2 = new ArcScaleRange();
            arcScaleRange1_2.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#FEFFFF");
            arcScaleRange1_2.EndThickness = 24F;
            arcScaleRange1_2.EndValue = -45F;
            arcScaleRange1_2.Name = "BezelWhiteTop";
            arcScaleRange1_2.ShapeOffset = 27F;
            arcScaleRange1_2.StartThickness = 24F;
            arcScaleRange1_2.StartValue = 45F;
            ArcScaleRange arcScaleRange1_3 = new ArcScaleRange();
            arcScaleRange1_3.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            arcScaleRange1_3.EndThickness = 5F;
            arcScaleRange1_3.EndValue = 315F;
            arcScaleRange1_3.Name = "BezelInner";
            arcScaleRange1_3.ShapeOffset = 7F;
            arcScaleRange1_3.StartThickness = 5F;
            arcScaleRange1_3.StartValue = -45F;
            ArcScaleRange arcScaleRange1_4 = new ArcScaleRange();
            arcScaleRange1_4.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            arcScaleRange1_4.EndThickness = 5F;
            arcScaleRange1_4.EndValue = 45F;
            arcScaleRange1_4.Name = "BezelOuterQuality";
            arcScaleRange1_4.ShapeOffset = 28F;
            arcScaleRange1_4.StartThickness = 5F;
            arcScaleRange1_4.StartValue = 135F;
            ArcScaleRange arcScaleRange1_5 = new ArcScaleRange();
            arcScaleRange1_5.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            arcScaleRange1_5.EndThickness = 5F;
            arcScaleRange1_5.EndValue = 315F;
            arcScaleRange1_5.Name = "BezelOuterSignal";
            arcScaleRange1_5.ShapeOffset = 28F;
            arcScaleRange1_5.StartThickness = 5F;
            arcScaleRange1_5.StartValue = 225F;
            ArcScaleRange arcScaleRange1_6 = new ArcScaleRange();
            arcScaleRange1_6.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_6.EndThickness = 5F;
            arcScaleRange1_6.EndValue = 10F;
            arcScaleRange1_6.Name = "Range10";
            arcScaleRange1_6.ShapeOffset = -95F;
            arcScaleRange1_6.StartThickness = 5F;
            ArcScaleRange arcScaleRange1_7 = new ArcScaleRange();
            arcScaleRange1_7.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_7.EndThickness = 5F;
            arcScaleRange1_7.EndValue = 20F;
            arcScaleRange1_7.Name = "Range20";
            arcScaleRange1_7.ShapeOffset = -95F;
            arcScaleRange1_7.StartThickness = 5F;
            arcScaleRange1_7.StartValue = 10F;
            ArcScaleRange arcScaleRange1_8 = new ArcScaleRange();
            arcScaleRange1_8.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_8.EndThickness = 5F;
            arcScaleRange1_8.EndValue = 30F;
            arcScaleRange1_8.Name = "Range30";
            arcScaleRange1_8.ShapeOffset = -95F;
            arcScaleRange1_8.StartThickness = 5F;
            arcScaleRange1_8.StartValue = 20F;
            ArcScaleRange arcScaleRange1_9 = new ArcScaleRange();
            arcScaleRange1_9.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_9.EndThickness = 5F;
            arcScaleRange1_9.EndValue = 40F;
            arcScaleRange1_9.Name = "Range40";
            arcScaleRange1_9.ShapeOffset = -95F;
            arcScaleRange1_9.StartThickness = 5F;
            arcScaleRange1_9.StartValue = 30F;
            ArcScaleRange arcScaleRange1_10 = new ArcScaleRange();
            arcScaleRange1_10.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_10.EndThickness = 5F;
            arcScaleRange1_10.EndValue = 50F;
            arcScaleRange1_10.Name = "Range50";
            arcScaleRange1_10.ShapeOffset = -95F;
            arcScaleRange1_10.StartThickness = 5F;
            arcScaleRange1_10.StartValue = 40F;
            ArcScaleRange arcScaleRange1_11 = new ArcScaleRange();
            arcScaleRange1_11.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_11.EndThickness = 5F;
            arcScaleRange1_11.EndValue = 60F;
            arcScaleRange1_11.Name = "Range60";
            arcScaleRange1_11.ShapeOffset = -95F;
            arcScaleRange1_11.StartThickness = 5F;
            arcScaleRange1_11.StartValue = 50F;
            ArcScaleRange arcScaleRange1_12 = new ArcScaleRange();
            arcScaleRange1_12.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_12.EndThickness = 5F;
            arcScaleRange1_12.EndValue = 70F;
            arcScaleRange1_12.Name = "Range70";
            arcScaleRange1_12.ShapeOffset = -95F;
            arcScaleRange1_12.StartThickness = 5F;
            arcScaleRange1_12.StartValue = 60F;
            ArcScaleRange arcScaleRange1_13 = new ArcScaleRange();
            arcScaleRange1_13.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_13.EndThickness = 5F;
            arcScaleRange1_13.EndValue = 80F;
            arcScaleRange1_13.Name = "Range80";
            arcScaleRange1_13.ShapeOffset = -95F;
            arcScaleRange1_13.StartThickness = 5F;
            arcScaleRange1_13.StartValue = 70F;
            ArcScaleRange arcScaleRange1_14 = new ArcScaleRange();
            arcScaleRange1_14.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_14.EndThickness = 5F;
            arcScaleRange1_14.EndValue = 90F;
            arcScaleRange1_14.Name = "Range90";
            arcScaleRange1_14.ShapeOffset = -95F;
            arcScaleRange1_14.StartThickness = 5F;
            arcScaleRange1_14.StartValue = 80F;
            ArcScaleRange arcScaleRange1_15 = new ArcScaleRange();
            arcScaleRange1_15.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_15.EndThickness = 5F;
            arcScaleRange1_15.EndValue = 100F;
            arcScaleRange1_15.Name = "Range100";
            arcScaleRange1_15.ShapeOffset = -95F;
            arcScaleRange1_15.StartThickness = 5F;
            arcScaleRange1_15.StartValue = 90F;
            ArcScaleRange arcScaleRange1_16 = new ArcScaleRange();
            arcScaleRange1_16.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_16.EndThickness = 5F;
            arcScaleRange1_16.EndValue = 110F;
            arcScaleRange1_16.Name = "Range110";
            arcScaleRange1_16.ShapeOffset = -95F;
            arcScaleRange1_16.StartThickness = 5F;
            arcScaleRange1_16.StartValue = 100F;
            ArcScaleRange arcScaleRange1_17 = new ArcScaleRange();
            arcScaleRange1_17.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_17.EndThickness = 5F;
            arcScaleRange1_17.EndValue = 120F;
            arcScaleRange1_17.Name = "Range120";
            arcScaleRange1_17.ShapeOffset = -95F;
            arcScaleRange1_17.StartThickness = 5F;
            arcScaleRange1_17.StartValue = 110F;
            ArcScaleRange arcScaleRange1_18 = new ArcScaleRange();
            arcScaleRange1_18.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_18.EndThickness = 5F;
            arcScaleRange1_18.EndValue = 130F;
            arcScaleRange1_18.Name = "Range130";
            arcScaleRange1_18.ShapeOffset = -95F;
            arcScaleRange1_18.StartThickness = 5F;
            arcScaleRange1_18.StartValue = 120F;
            ArcScaleRange arcScaleRange1_19 = new ArcScaleRange();
            arcScaleRange1_19.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_19.EndThickness = 5F;
            arcScaleRange1_19.EndValue = 140F;
            arcScaleRange1_19.Name = "Range140";
            arcScaleRange1_19.ShapeOffset = -95F;
            arcScaleRange1_19.StartThickness = 5F;
            arcScaleRange1_19.StartValue = 130F;
            ArcScaleRange arcScaleRange1_20 = new ArcScaleRange();
            arcScaleRange1_20.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_20.EndThickness = 5F;
            arcScaleRange1_20.EndValue = 150F;
            arcScaleRange1_20.Name = "Range150";
            arcScaleRange1_20.ShapeOffset = -95F;
            arcScaleRange1_20.StartThickness = 5F;
            arcScaleRange1_20.StartValue = 140F;
            ArcScaleRange arcScaleRange1_21 = new ArcScaleRange();
            arcScaleRange1_21.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_21.EndThickness = 5F;
            arcScaleRange1_21.EndValue = 160F;
            arcScaleRange1_21.Name = "Range160";
            arcScaleRange1_21.ShapeOffset = -95F;
            arcScaleRange1_21.StartThickness = 5F;
            arcScaleRange1_21.StartValue = 150F;
            ArcScaleRange arcScaleRange1_22 = new ArcScaleRange();
            arcScaleRange1_22.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_22.EndThickness = 5F;
            arcScaleRange1_22.EndValue = 170F;
            arcScaleRange1_22.Name = "Range170";
            arcScaleRange1_22.ShapeOffset = -95F;
            arcScaleRange1_22.StartThickness = 5F;
            arcScaleRange1_22.StartValue = 160F;
            ArcScaleRange arcScaleRange1_23 = new ArcScaleRange();
            arcScaleRange1_23.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_23.EndThickness = 5F;
            arcScaleRange1_23.EndValue = 180F;
            arcScaleRange1_23.Name = "Range180";
            arcScaleRange1_23.ShapeOffset = -95F;
            arcScaleRange1_23.StartThickness = 5F;
            arcScaleRange1_23.StartValue = 170F;
            ArcScaleRange arcScaleRange1_24 = new ArcScaleRange();
            arcScaleRange1_24.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_24.EndThickness = 5F;
            arcScaleRange1_24.EndValue = 190F;
            arcScaleRange1_24.Name = "Range190";
            arcScaleRange1_24.ShapeOffset = -95F;
            arcScaleRange1_24.StartThickness = 5F;
            arcScaleRange1_24.StartValue = 180F;
            ArcScaleRange arcScaleRange1_25 = new ArcScaleRange();
            arcScaleRange1_25.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_25.EndThickness = 5F;
            arcScaleRange1_25.EndValue = 200F;
            arcScaleRange1_25.Name = "Range200";
            arcScaleRange1_25.ShapeOffset = -95F;
            arcScaleRange1_25.StartThickness = 5F;
            arcScaleRange1_25.StartValue = 190F;
            ArcScaleRange arcScaleRange1_26 = new ArcScaleRange();
            arcScaleRange1_26.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_26.EndThickness = 5F;
            arcScaleRange1_26.EndValue = 210F;
            arcScaleRange1_26.Name = "Range210";
            arcScaleRange1_26.ShapeOffset = -95F;
            arcScaleRange1_26.StartThickness = 5F;
            arcScaleRange1_26.StartValue = 200F;
            ArcScaleRange arcScaleRange1_27 = new ArcScaleRange();
            arcScaleRange1_27.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_27.EndThickness = 5F;
            arcScaleRange1_27.EndValue = 220F;
            arcScaleRange1_27.Name = "Range220";
            arcScaleRange1_27.ShapeOffset = -95F;
            arcScaleRange1_27.StartThickness = 5F;
            arcScaleRange1_27.StartValue = 210F;
            ArcScaleRange arcScaleRange1_28 = new ArcScaleRange();
            arcScaleRange1_28.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_28.EndThickness = 5F;
            arcScaleRange1_28.EndValue = 230F;
            arcScaleRange1_28.Name = "Range230";
            arcScaleRange1_28.ShapeOffset = -95F;
            arcScaleRange1_28.StartThickness = 5F;
            arcScaleRange1_28.StartValue = 220F;
            ArcScaleRange arcScaleRange1_29 = new ArcScaleRange();
            arcScaleRange1_29.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_29.EndThickness = 5F;
            arcScaleRange1_29.EndValue = 240F;
            arcScaleRange1_29.Name = "Range240";
            arcScaleRange1_29.ShapeOffset = -95F;
            arcScaleRange1_29.StartThickness = 5F;
            arcScaleRange1_29.StartValue = 230F;
            ArcScaleRange arcScaleRange1_30 = new ArcScaleRange();
            arcScaleRange1_30.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_30.EndThickness = 5F;
            arcScaleRange1_30.EndValue = 250F;
            arcScaleRange1_30.Name = "Range250";
            arcScaleRange1_30.ShapeOffset = -95F;
            arcScaleRange1_30.StartThickness = 5F;
            arcScaleRange1_30.StartValue = 240F;
            ArcScaleRange arcScaleRange1_31 = new ArcScaleRange();
            arcScaleRange1_31.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_31.EndThickness = 5F;
            arcScaleRange1_31.EndValue = 260F;
            arcScaleRange1_31.Name = "Range260";
            arcScaleRange1_31.ShapeOffset = -95F;
            arcScaleRange1_31.StartThickness = 5F;
            arcScaleRange1_31.StartValue = 250F;
            ArcScaleRange arcScaleRange1_32 = new ArcScaleRange();
            arcScaleRange1_32.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_32.EndThickness = 5F;
            arcScaleRange1_32.EndValue = 270F;
            arcScaleRange1_32.Name = "Range270";
            arcScaleRange1_32.ShapeOffset = -95F;
            arcScaleRange1_32.StartThickness = 5F;
            arcScaleRange1_32.StartValue = 260F;
            ArcScaleRange arcScaleRange1_33 = new ArcScaleRange();
            arcScaleRange1_33.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_33.EndThickness = 5F;
            arcScaleRange1_33.EndValue = 280F;
            arcScaleRange1_33.Name = "Range280";
            arcScaleRange1_33.ShapeOffset = -95F;
            arcScaleRange1_33.StartThickness = 5F;
            arcScaleRange1_33.StartValue = 270F;
            ArcScaleRange arcScaleRange1_34 = new ArcScaleRange();
            arcScaleRange1_34.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_34.EndThickness = 5F;
            arcScaleRange1_34.EndValue = 290F;
            arcScaleRange1_34.Name = "Range290";
            arcScaleRange1_34.ShapeOffset = -95F;
            arcScaleRange1_34.StartThickness = 5F;
            arcScaleRange1_34.StartValue = 280F;
            ArcScaleRange arcScaleRange1_35 = new ArcScaleRange();
            arcScaleRange1_35.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_35.EndThickness = 5F;
            arcScaleRange1_35.EndValue = 300F;
            arcScaleRange1_35.Name = "Range300";
            arcScaleRange1_35.ShapeOffset = -95F;
            arcScaleRange1_35.StartThickness = 5F;
            arcScaleRange1_35.StartValue = 290F;
            ArcScaleRange arcScaleRange1_36 = new ArcScaleRange();
            arcScaleRange1_36.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_36.EndThickness = 5F;
            arcScaleRange1_36.EndValue = 310F;
            arcScaleRange1_36.Name = "Range310";
            arcScaleRange1_36.ShapeOffset = -95F;
            arcScaleRange1_36.StartThickness = 5F;
            arcScaleRange1_36.StartValue = 300F;
            ArcScaleRange arcScaleRange1_37 = new ArcScaleRange();
            arcScaleRange1_37.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_37.EndThickness = 5F;
            arcScaleRange1_37.EndValue = 320F;
            arcScaleRange1_37.Name = "Range320";
            arcScaleRange1_37.ShapeOffset = -95F;
            arcScaleRange1_37.StartThickness = 5F;
            arcScaleRange1_37.StartValue = 310F;
            ArcScaleRange arcScaleRange1_38 = new ArcScaleRange();
            arcScaleRange1_38.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_38.EndThickness = 5F;
            arcScaleRange1_38.EndValue = 330F;
            arcScaleRange1_38.Name = "Range330";
            arcScaleRange1_38.ShapeOffset = -95F;
            arcScaleRange1_38.StartThickness = 5F;
            arcScaleRange1_38.StartValue = 320F;
            ArcScaleRange arcScaleRange1_39 = new ArcScaleRange();
            arcScaleRange1_39.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_39.EndThickness = 5F;
            arcScaleRange1_39.EndValue = 340F;
            arcScaleRange1_39.Name = "Range340";
            arcScaleRange1_39.ShapeOffset = -95F;
            arcScaleRange1_39.StartThickness = 5F;
            arcScaleRange1_39.StartValue = 330F;
            ArcScaleRange arcScaleRange1_40 = new ArcScaleRange();
            arcScaleRange1_40.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_40.EndThickness = 5F;
            arcScaleRange1_40.EndValue = 350F;
            arcScaleRange1_40.Name = "Range350";
            arcScaleRange1_40.ShapeOffset = -95F;
            arcScaleRange1_40.StartThickness = 5F;
            arcScaleRange1_40.StartValue = 340F;
            ArcScaleRange arcScaleRange1_41 = new ArcScaleRange();
            arcScaleRange1_41.AppearanceRange.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            arcScaleRange1_41.EndThickness = 5F;
            arcScaleRange1_41.EndValue = 360F;
            arcScaleRange1_41.Name = "Range360";
            arcScaleRange1_41.ShapeOffset = -95F;
            arcScaleRange1_41.StartThickness = 5F;
            arcScaleRange1_41.StartValue = 350F;
            this.arcScaleComponent1.Ranges.AddRange(new DevExpress.XtraGauges.Core.Model.IRange[] {
            arcScaleRange1_1,
            arcScaleRange1_2,
            arcScaleRange1_3,
            arcScaleRange1_4,
            arcScaleRange1_5,
            arcScaleRange1_6,
            arcScaleRange1_7,
            arcScaleRange1_8,
            arcScaleRange1_9,
            arcScaleRange1_10,
            arcScaleRange1_11,
            arcScaleRange1_12,
            arcScaleRange1_13,
            arcScaleRange1_14,
            arcScaleRange1_15,
            arcScaleRange1_16,
            arcScaleRange1_17,
            arcScaleRange1_18,
            arcScaleRange1_19,
            arcScaleRange1_20,
            arcScaleRange1_21,
            arcScaleRange1_22,
            arcScaleRange1_23,
            arcScaleRange1_24,
            arcScaleRange1_25,
            arcScaleRange1_26,
            arcScaleRange1_27,
            arcScaleRange1_28,
            arcScaleRange1_29,
            arcScaleRange1_30,
            arcScaleRange1_31,
            arcScaleRange1_32,
            arcScaleRange1_33,
            arcScaleRange1_34,
            arcScaleRange1_35,
            arcScaleRange1_36,
            arcScaleRange1_37,
            arcScaleRange1_38,
            arcScaleRange1_39,
            arcScaleRange1_40,
            arcScaleRange1_41});
            this.arcScaleComponent1.StartAngle = -90F;
            this.arcScaleComponent1.Value = 60F;
            this.arcScaleComponent2.AppearanceMajorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceMajorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceMinorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceMinorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.AppearanceTickmarkText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.arcScaleComponent2.AppearanceTickmarkText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#781E90FF");
            this.arcScaleComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.arcScaleComponent2.EndAngle = 225F;
            ScaleLabel label16_31 = new ScaleLabel();
            label16_31.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_31.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_31.FormatString = "{0}";
            label16_31.Name = "S";
            label16_31.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(19F, 81.5F);
            label16_31.Size = new System.Drawing.SizeF(5F, 5F);
            label16_31.Text = "S";
            label16_31.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_32 = new ScaleLabel();
            label16_32.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_32.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_32.FormatString = "{0}";
            label16_32.Name = "I";
            label16_32.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(13.3F, 98.6F);
            label16_32.Size = new System.Drawing.SizeF(5F, 5F);
            label16_32.Text = "I";
            label16_32.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_33 = new ScaleLabel();
            label16_33.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_33.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_33.FormatString = "{0}";
            label16_33.Name = "G";
            label16_33.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(10.5F, 116.4F);
            label16_33.Size = new System.Drawing.SizeF(5F, 5F);
            label16_33.Text = "G";
            label16_33.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_34 = new ScaleLabel();
            label16_34.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_34.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_34.FormatString = "{0}";
            label16_34.Name = "N";
            label16_34.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(10.5F, 134.5F);
            label16_34.Size = new System.Drawing.SizeF(5F, 5F);
            label16_34.Text = "N";
            label16_34.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_35 = new ScaleLabel();
            label16_35.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_35.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_35.FormatString = "{0}";
            label16_35.Name = "A";
            label16_35.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(13.4F, 152.5F);
            label16_35.Size = new System.Drawing.SizeF(5F, 5F);
            label16_35.Text = "A";
            label16_35.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_36 = new ScaleLabel();
            label16_36.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_36.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_36.FormatString = "{0}";
            label16_36.Name = "L";
            label16_36.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(18.5F, 169.5F);
            label16_36.Size = new System.Drawing.SizeF(5F, 5F);
            label16_36.Text = "L";
            label16_36.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_37 = new ScaleLabel();
            label16_37.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_37.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_37.FormatString = "{0}";
            label16_37.Name = "SigLevel";
            label16_37.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(47.8F, 216F);
            label16_37.Size = new System.Drawing.SizeF(40F, 5F);
            label16_37.Text = "00";
            label16_37.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            this.arcScaleComponent2.Labels.AddRange(new DevExpress.XtraGauges.Core.Model.ILabel[] {
            label16_31,
            label16_32,
            label16_33,
            label16_34,
            label16_35,
            label16_36,
            label16_37});
            this.arcScaleComponent2.MajorTickCount = 2;
            this.arcScaleComponent2.MajorTickmark.FormatString = "{0:F0}";
            this.arcScaleComponent2.MajorTickmark.ShapeOffset = 2F;
            this.arcScaleComponent2.MajorTickmark.ShapeScale = new DevExpress.XtraGauges.Core.Base.FactorF2D(3.7F, 3.7F);
            this.arcScaleComponent2.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Pear;
            this.arcScaleComponent2.MajorTickmark.ShowText = false;
            this.arcScaleComponent2.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            this.arcScaleComponent2.MaxValue = 100F;
            this.arcScaleComponent2.MinorTickCount = 9;
            this.arcScaleComponent2.MinorTickmark.ShapeOffset = 16F;
            this.arcScaleComponent2.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Pear;
            this.arcScaleComponent2.Name = "arcScaleSignalMarks";
            this.arcScaleComponent2.StartAngle = 135F;
            this.arcScaleComponent2.ZOrder = -1;

            this.arcScaleComponent3.AppearanceMajorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceMajorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceMinorTickmark.BorderBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceMinorTickmark.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:White");
            this.arcScaleComponent3.AppearanceTickmarkText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.arcScaleComponent3.AppearanceTickmarkText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            this.arcScaleComponent3.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 125F);
            this.arcScaleComponent3.EndAngle = -45F;
            ScaleLabel label16_38 = new ScaleLabel();
            label16_38.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_38.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_38.FormatString = "{0}";
            label16_38.Name = "Q";
            label16_38.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(222.8F, 64.2F);
            label16_38.Size = new System.Drawing.SizeF(5F, 5F);
            label16_38.Text = "Q";
            label16_38.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_39 = new ScaleLabel();
            label16_39.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_39.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_39.FormatString = "{0}";
            label16_39.Name = "U";
            label16_39.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(231.8F, 81.5F);
            label16_39.Size = new System.Drawing.SizeF(5F, 5F);
            label16_39.Text = "U";
            label16_39.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_40 = new ScaleLabel();
            label16_40.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_40.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_40.FormatString = "{0}";
            label16_40.Name = "A";
            label16_40.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(237.2F, 98.8F);
            label16_40.Size = new System.Drawing.SizeF(5F, 5F);
            label16_40.Text = "A";
            label16_40.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_41 = new ScaleLabel();
            label16_41.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_41.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_41.FormatString = "{0}";
            label16_41.Name = "L";
            label16_41.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(239.5F, 116.5F);
            label16_41.Size = new System.Drawing.SizeF(5F, 5F);
            label16_41.Text = "L";
            label16_41.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_42 = new ScaleLabel();
            label16_42.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_42.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_42.FormatString = "{0}";
            label16_42.Name = "I";
            label16_42.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(239.5F, 134.7F);
            label16_42.Size = new System.Drawing.SizeF(5F, 5F);
            label16_42.Text = "I";
            label16_42.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_43 = new ScaleLabel();
            label16_43.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_43.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_43.FormatString = "{0}";
            label16_43.Name = "T";
            label16_43.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(237F, 152.4F);
            label16_43.Size = new System.Drawing.SizeF(5F, 5F);
            label16_43.Text = "T";
            label16_43.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_44 = new ScaleLabel();
            label16_44.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_44.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_44.FormatString = "{0}";
            label16_44.Name = "Y";
            label16_44.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(231F, 169.3F);
            label16_44.Size = new System.Drawing.SizeF(5F, 5F);
            label16_44.Text = "Y";
            label16_44.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            ScaleLabel label16_45 = new ScaleLabel();
            label16_45.AppearanceText.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            label16_45.AppearanceText.TextBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#484E5A");
            label16_45.FormatString = "{0}";
            label16_45.Name = "Quality";
            label16_45.Position = new DevExpress.XtraGauges.Core.Base.PointF2D(202.5F, 216F);
            label16_45.Size = new System.Drawing.SizeF(40F, 5F);
            label16_45.Text = "00";
            label16_45.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.Tangent;
            this.arcScaleComponent3.Labels.AddRange(new DevExpress.XtraGauges.Core.Model.ILabel[] {
            label16_38,
            label16_39,
            label16_40,
            label16_41,
            label16_42,
            label16_43,
            label16_44,
            label16_45});
            this.arcScaleComponent3.MajorTickCount = 2;
            this.arcScaleComponent3.MajorTickmark.FormatString = "{0:F0}";
            this.arcScaleComponent3.MajorTickmark.ShapeOffset = 2F;
            this.arcScaleComponent3.MajorTickmark.ShapeScale = new DevExpress.XtraGauges.Core.Base.FactorF2D(3.7F, 3.7F);
            this.arcScaleComponent3.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Pear;
            this.arcScaleComponent3.MajorTickmark.ShowText = false;
            this.arcScaleComponent3.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            this.arcScaleComponent3.MaxValue = 100F;
            this.arcScaleComponent3.MinorTickCount = 9;
            this.arcScaleComponent3.MinorTickmark.ShapeOffset = 16F;
            this.arcScaleComponent3.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Pear;
            this.arcScaleComponent3.Name = "arcScaleQualityMarks";
            this.arcScaleComponent3.StartAngle = 45F;
            this.arcScaleComponent3.ZOrder = -1;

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
            this.arcScaleComponent4.MajorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Pear;
            this.arcScaleComponent4.MajorTickmark.ShowFirst = false;
            this.arcScaleComponent4.MajorTickmark.ShowText = false;
            this.arcScaleComponent4.MajorTickmark.TextOrientation = DevExpress.XtraGauges.Core.Model.LabelOrientation.LeftToRight;
            this.arcScaleComponent4.MaxValue = 100F;
            this.arcScaleComponent4.MinorTickCount = 0;
            this.arcScaleComponent4.MinorTickmark.ShapeOffset = 16F;
            this.arcScaleComponent4.MinorTickmark.ShapeType = DevExpress.XtraGauges.Core.Model.TickmarkShapeType.Pear;
            this.arcScaleComponent4.Name = "arcScaleSignalSquelchMarks";
            this.arcScaleComponent4.StartAngle = 135F;
            this.arcScaleComponent4.Value = 100F;
            this.arcScaleComponent4.ZOrder = -1;
            this.arcScaleBackgroundLayerComponent1.ArcScale = this.arcScaleComponent1;
            this.arcScaleBackgroundLayerComponent1.Name = "bg";
            this.arcScaleBackgroundLayerComponent1.ShapeType = DevExpress.XtraGauges.Core.Model.BackgroundLayerShapeType.CircularFull_1;
            this.arcScaleBackgroundLayerComponent1.ZOrder = 1000;
            this.arcScaleNeedleComponent1.ArcScale = this.arcScaleComponent1;
            this.arcScaleNeedleComponent1.EndOffset = 5F;
            this.arcScaleNeedleComponent1.Name = "arcNeedle";
            this.arcScaleNeedleComponent1.Shader = new DevExpress.XtraGauges.Core.Drawing.StyleShader("Colors[Style1:DodgerBlue;Style2:DodgerBlue]");
            this.arcScaleNeedleComponent1.ShapeType = DevExpress.XtraGauges.Core.Model.NeedleShapeType.Triangular_3;
            this.arcScaleNeedleComponent1.ZOrder = -50;
            this.arcScaleRangeBarComponent1.AppearanceRangeBar.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.LinearGradientBrushObject("Geometry[Start:0, 4.64;End:0, 1.15] Colors[Start:Red;End:LawnGreen]");
            this.arcScaleRangeBarComponent1.ArcScale = this.arcScaleComponent2;
            this.arcScaleRangeBarComponent1.EndOffset = -24F;
            this.arcScaleRangeBarComponent1.Name = "arcSignal";
            this.arcScaleRangeBarComponent1.StartOffset = 106F;
            this.arcScaleRangeBarComponent1.ZOrder = 100;
            this.arcScaleRangeBarComponent2.AppearanceRangeBar.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.LinearGradientBrushObject("Geometry[Start:0, 4.64;End:0, 1.15] Colors[Start:Red;End:LawnGreen]");
            this.arcScaleRangeBarComponent2.ArcScale = this.arcScaleComponent3;
            this.arcScaleRangeBarComponent2.EndOffset = -24F;
            this.arcScaleRangeBarComponent2.Name = "arcQuality";
            this.arcScaleRangeBarComponent2.StartOffset = 106F;
            this.arcScaleRangeBarComponent2.ZOrder = 100;
            this.arcScaleRangeBarComponent3.AppearanceRangeBar.ContentBrush = new DevExpress.XtraGauges.Core.Drawing.SolidBrushObject("Color:#9DA3B0");
            this.arcScaleRangeBarComponent3.ArcScale = this.arcScaleComponent4;
            this.arcScaleRangeBarComponent3.EndOffset = -20F;
            this.arcScaleRangeBarComponent3.Name = "arcSignalSquelch";
            this.arcScaleRangeBarComponent3.StartOffset = 110F;
            this.arcScaleRangeBarComponent3.Value = 100F;
            this.arcScaleRangeBarComponent3.ZOrder = 100;
            this.arcScaleSpindleCapComponent1.ArcScale = this.arcScaleComponent1;
            this.arcScaleSpindleCapComponent1.Name = "spindleCap";
            this.arcScaleSpindleCapComponent1.ShapeType = DevExpress.XtraGauges.Core.Model.SpindleCapShapeType.Glossy;
            this.arcScaleSpindleCapComponent1.Size = new System.Drawing.SizeF(10F, 10F);
            this.arcScaleSpindleCapComponent1.ZOrder = -100;

            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dfDial);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "DirectionFinderDialView";
            this.Size = new System.Drawing.Size(488, 452);
            ((System.ComponentModel.ISupportInitialize)(this.circularGauge1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleComponent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleBackgroundLayerComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleNeedleComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleRangeBarComponent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arcScaleSpindleCapComponent1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
