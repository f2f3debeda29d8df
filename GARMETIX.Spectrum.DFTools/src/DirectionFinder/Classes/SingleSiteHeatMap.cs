using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    /// <summary>
    /// Heat map of one moving DF site. Each bearing, taken from the vehicle's place in the search
    /// area, adds a band of heat along its line of bearing across the area; where the lines from
    /// many places cross, the heat builds up at the source. Positions are fractions of the area:
    /// x from its west edge (0) to its east edge (1), y from its north edge (0) to its south edge (1).
    /// The known-source rectangle (same fractions) is left out, so a known transmitter does not
    /// hide the one being searched for.
    /// </summary>
    public class SingleSiteHeatMap
    {
        private const int BandHalfWidth = 1;
        private readonly int width;
        private readonly int height;
        private readonly float[,] heat;
        private readonly object _locker = new object();
        private GARMETIX.Spectrum.UI.ColorMapULong colorMap = new GARMETIX.Spectrum.UI.ColorMapULong(Color.FromArgb(255, 255, 50), Color.FromArgb(255, 255, 50), Color.Yellow, Color.Red);

        public SingleSiteHeatMap(int width, int height)
        {
            this.width = width;
            this.height = height;
            this.heat = new float[width, height];
        }

        public double ColorizationPercentage { get; set; }

        public RectangleF KnownSourceRectangle { get; set; }

        /// <summary>
        /// Adds a line of bearing (degrees from north) starting at (xPer, yPer), weighted by weight.
        /// </summary>
        public void AddBearing(double xPer, double yPer, double bearing, double weight)
        {
            double rad = bearing * Math.PI / 180;
            double dx = Math.Sin(rad), dy = -Math.Cos(rad);
            double x = xPer * (width - 1), y = yPer * (height - 1);
            int steps = 2 * (width + height);
            lock (_locker)
            {
                for (int s = 0; s < steps; s++, x += dx, y += dy)
                {
                    // The line may start outside the area and cross it; it ends once it has left
                    // the area again going away from it.
                    int cx = (int)Math.Round(x), cy = (int)Math.Round(y);
                    for (int i = cx - BandHalfWidth; i <= cx + BandHalfWidth; i++)
                        for (int j = cy - BandHalfWidth; j <= cy + BandHalfWidth; j++)
                            if (i >= 0 && j >= 0 && i < width && j < height)
                                heat[i, j] += (float)weight;
                }
            }
        }

        public void Clear()
        {
            lock (_locker)
                Array.Clear(heat, 0, heat.Length);
        }

        private bool IsKnownSource(int i, int j)
        {
            RectangleF r = KnownSourceRectangle;
            return r.Width != 0 && r.Height != 0 && r.Contains((float)i / (width - 1), (float)j / (height - 1));
        }

        /// <summary>
        /// The heat coloured from yellow to red over the top (1 - ColorizationPercentage) of the
        /// heat found; cooler places and the known-source rectangle stay transparent.
        /// </summary>
        public Bitmap Plot()
        {
            var levels = new byte[width, height];
            lock (_locker)
            {
                float max = 0;
                for (int i = 0; i < width; i++)
                    for (int j = 0; j < height; j++)
                        if (!IsKnownSource(i, j) && heat[i, j] > max)
                            max = heat[i, j];
                if (max > 0)
                    for (int i = 0; i < width; i++)
                        for (int j = 0; j < height; j++)
                            levels[i, j] = IsKnownSource(i, j) ? (byte)0 : (byte)Math.Round(255 * heat[i, j] / max);
            }

            colorMap.ReScaleKeys(255, ColorizationPercentage);
            ColorMap[] table = colorMap.GetImagingColorMap(256);
            Bitmap map = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            for (int i = 0; i < width; i++)
                for (int j = 0; j < height; j++)
                {
                    Color c = table[255 - levels[i, j]].NewColor;
                    map.SetPixel(i, j, c == GARMETIX.Spectrum.UI.ColorMapULong.NotShown ? Color.Transparent : Color.FromArgb(160, c));
                }
            return map;
        }
    }
}
