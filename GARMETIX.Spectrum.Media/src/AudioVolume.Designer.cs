namespace GARMETIX.Spectrum.Media
{
    partial class AudioVolume
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.slider = new GARMETIX.Spectrum.UI.MediaSlider();
            this.SuspendLayout();
            // 
            // slider
            // 
            this.slider.Animated = false;
            this.slider.AnimationSize = 0.2F;
            this.slider.AnimationSpeed = GARMETIX.Spectrum.UI.MediaSlider.AnimateSpeed.Normal;
            this.slider.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.slider.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.slider.BackColor = System.Drawing.Color.Black;
            this.slider.BackgroundImage = null;
            this.slider.BackValue = 100;
            this.slider.ButtonAccentColor = System.Drawing.Color.DarkOliveGreen;
            this.slider.ButtonBorderColor = System.Drawing.Color.Black;
            this.slider.ButtonColor = System.Drawing.Color.White;
            this.slider.ButtonCornerRadius = ((uint)(4u));
            this.slider.ButtonSize = new System.Drawing.Size(10, 16);
            this.slider.ButtonStyle = GARMETIX.Spectrum.UI.MediaSlider.ButtonType.RoundedRectOverlap;
            this.slider.ContextMenuStrip = null;
            this.slider.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slider.LargeChange = 2;
            this.slider.Location = new System.Drawing.Point(0, 0);
            this.slider.Maximum = 100;
            this.slider.Minimum = 0;
            this.slider.Name = "slider";
            this.slider.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.slider.ShowButtonOnHover = false;
            this.slider.Size = new System.Drawing.Size(217, 30);
            this.slider.SliderFlyOut = GARMETIX.Spectrum.UI.MediaSlider.FlyOutStyle.None;
            this.slider.SmallChange = 1;
            this.slider.SmoothScrolling = false;
            this.slider.TabIndex = 3;
            this.slider.TickColor = System.Drawing.Color.DarkGray;
            this.slider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.slider.TickType = GARMETIX.Spectrum.UI.MediaSlider.TickMode.Precision;
            this.slider.TrackBorderColor = System.Drawing.Color.Black;
            this.slider.TrackDepth = 22;
            this.slider.TrackFillColor = System.Drawing.Color.DarkOliveGreen;
            this.slider.TrackProgressColor = System.Drawing.Color.PaleGreen;
            this.slider.TrackShadow = false;
            this.slider.TrackShadowColor = System.Drawing.Color.DarkGray;
            this.slider.TrackStyle = GARMETIX.Spectrum.UI.MediaSlider.TrackType.Value;
            this.slider.Value = 100;
            this.slider.MouseDown += new System.Windows.Forms.MouseEventHandler(this.slider_MouseDown);
            this.slider.MouseMove += new System.Windows.Forms.MouseEventHandler(this.slider_MouseMove);
            // 
            // AudioVolume
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.slider);
            this.Name = "AudioVolume";
            this.Size = new System.Drawing.Size(217, 30);
            this.ResumeLayout(false);

        }

        #endregion

        private GARMETIX.Spectrum.UI.MediaSlider slider;
    }
}
