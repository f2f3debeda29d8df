using System;
using System.Drawing;
using System.Globalization;
using GMap.NET;
using GMap.NET.WindowsForms;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// A marker the user places. Its ident, bearing, beam width (fan-out) and comments are edited
    /// in the popup through the text boxes it owns; a bearing shows as a wedge (ArcMarker) on the
    /// host's customArcs overlay, and its RLOS circle (Tag) on the host's rlos overlay.
    /// </summary>
    [Serializable]
    public class GMapCustomMarker : GMapMarker
    {
        /// <summary>Length of the bearing wedge in km.</summary>
        private const double BearingRadiusKm = 10;
        private static readonly Font labelFont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
        private readonly Image image = Properties.Resources.bigMarkerGreen;

        public GMapCustomMarker(PointLatLng p, DirectionFinderMap host) : base(p)
        {
            this.Size = new Size(image.Width, image.Height);
            this.Offset = new Point(-image.Width / 2, -image.Height);

            IdentBox = new WaterMarkTextBox { WaterMarkText = "Ident" };
            BearingBox = new WaterMarkTextBox { WaterMarkText = "000", TextAlign = System.Windows.Forms.HorizontalAlignment.Center };
            FanOutBox = new WaterMarkTextBox { WaterMarkText = "15", TextAlign = System.Windows.Forms.HorizontalAlignment.Center };
            CommentsBox = new WaterMarkTextBox { WaterMarkText = "Comments", Multiline = true };
            EditButton = new NFCButton { Text = "Edit" };
            BearingBox.TextChanged += (s, e) => UpdateBearing();
            FanOutBox.TextChanged += (s, e) => UpdateBearing();
            EditButton.Click += (s, e) => EditPosition();

            ArcMarker = new GMapArcMarker(p, host.MainMap, BearingRadiusKm, Color.FromArgb(100, Color.DodgerBlue)) { ShouldBePlotted = false };
            host.customArcs.Markers.Add(ArcMarker);

            RLOSState state = new RLOSState(false, 0);
            state.SetupMarker(p, host.MainMap, host.rlos);
            this.Tag = state;
        }

        public WaterMarkTextBox IdentBox { get; private set; }
        public WaterMarkTextBox BearingBox { get; private set; }
        public WaterMarkTextBox FanOutBox { get; private set; }
        public WaterMarkTextBox CommentsBox { get; private set; }
        public NFCButton EditButton { get; private set; }
        public GMapArcMarker ArcMarker { get; private set; }

        /// <summary>Antenna height in feet, kept by the RLOS state.</summary>
        public string AntHeight
        {
            get { return Tag is RLOSState ? ((RLOSState)Tag).Height.ToString() : "0"; }
            set
            {
                int height;
                if (Tag is RLOSState && int.TryParse(value, out height))
                    ((RLOSState)Tag).UpdateRLOS(height);
            }
        }

        public void ClearBearing()
        {
            BearingBox.Text = "";
            ArcMarker.ShouldBePlotted = false;
        }

        /// <summary>A bearing that parses shows the wedge, as wide as the fan-out when that parses.</summary>
        private void UpdateBearing()
        {
            double bearing;
            int fanOut;
            ArcMarker.ShouldBePlotted = double.TryParse(BearingBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out bearing);
            if (ArcMarker.ShouldBePlotted)
                ArcMarker.Bearing = bearing;
            if (int.TryParse(FanOutBox.Text, out fanOut) && fanOut > 0)
                ArcMarker.ArcSize = fanOut;
            ArcMarker.Overlay?.Control?.Invalidate();
        }

        /// <summary>Asks for a new position as "latitude, longitude" in decimal degrees.</summary>
        private void EditPosition()
        {
            string text = Microsoft.VisualBasic.Interaction.InputBox("Latitude, Longitude (decimal degrees):", "Edit Marker",
                Position.Lat.ToString("0.000000", CultureInfo.InvariantCulture) + ", " + Position.Lng.ToString("0.000000", CultureInfo.InvariantCulture));
            string[] parts = text.Split(',');
            double lat, lng;
            if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
            {
                Position = new PointLatLng(lat, lng);
                if (Tag is RLOSState)
                    ((RLOSState)Tag).Marker.Position = Position;
            }
        }

        public override void OnRender(Graphics g)
        {
            // The wedge and the RLOS circle start at the marker, wherever it was dragged.
            if (ArcMarker.Position != Position)
                ArcMarker.Position = Position;
            g.DrawImage(image, LocalPosition.X, LocalPosition.Y, Size.Width, Size.Height);
            if (!string.IsNullOrEmpty(IdentBox.Text))
                g.DrawString(IdentBox.Text, labelFont, Brushes.Black, LocalPosition.X + Size.Width, LocalPosition.Y);
        }
    }
}
