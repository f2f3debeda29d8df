using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Linq;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    /// <summary>
    /// Pixel position in the mask bitmap plus the alpha used to draw that point.
    /// </summary>
    public struct HeatPoint
    {
        public HeatPoint(int iX, int iY, byte bIntensity)
        {
            this.X = iX;
            this.Y = iY;
            this.Intensity = bIntensity;
        }

        public byte Intensity;
        public int X;
        public int Y;
    }
    /// <summary>
    /// Class defining the Heat Map that contains Intersections of multiple bearings
    /// </summary>
    public class MultisiteHeatMap
    {
        /// <summary>
        /// Intensity given to each heat point and the most heat points kept. radiusSize gives the
        /// radius used to draw each heat point for each search area size.
        /// </summary>
        private const byte HEATPOINT_INTENSITY = 20;
        /// <summary>
        /// Once this is exceeded, each add drops the oldest point, so at most 600 are drawn.
        /// </summary>
        private const int NUM_HEATPOINTS = 600;
        /// <summary>
        /// SearchAreaSize must be one of these keys, or Plot throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, double> radiusSize = new Dictionary<int, double>()
        {
            {25,    11.13},
            {100,   07.93},
            {225,   06.50},
            {400,   05.64},
            {1600,  08.02},
            {10000, 05.14},
            {22500, 04.20},
            {40000, 03.66}
        };

        /// <summary>
        /// ColorMap that defines how the HeatMap picks the colors used to display the heat at the intersections. If no value is provided at
        /// construction then compiled value is used inside of this construction.
        /// </summary>
        private GARMETIX.Spectrum.UI.ColorMapULong colorMap = new GARMETIX.Spectrum.UI.ColorMapULong(Color.FromArgb(255, 255, 50), Color.FromArgb(255, 255, 50), Color.Yellow, Color.Red);

        /// <summary>
        /// Passed to ReScaleKeys each time the colours are recomputed.
        /// </summary>
        public double ColorizationPercentage { get; set; }
        /// <summary>
        /// Bearing intersection points to plot; the oldest is dropped once the limit is reached.
        /// </summary>
        private List<HeatPoint> HeatPoints = new List<HeatPoint>();

        /// <summary>
        /// Size of the search area; selects the radius used to draw each heat point.
        /// </summary>
        public int SearchAreaSize { get; set; }
        /// <summary>
        /// Heat Map Constructor taking in the desireable width and height
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public MultisiteHeatMap(int width, int height)
        {
            this.width = width;
            this.height = height;

            // Created once and redrawn on every Plot.
            this.bMap = new Bitmap(width, height);
        }

        public MultisiteHeatMap(int width, int height, Color Min, Color MidMin, Color MidMax, Color Max)
            : this(width, height)
        {
            this.colorMap = new GARMETIX.Spectrum.UI.ColorMapULong(Min, MidMin, MidMax, Max);
        }

        /// <summary>
        /// Function for adding a data point MAP(x,y) is between 0 and 1. 
        /// where (0,0) is the bottom left of the map and
        ///       (1,1) is the top right of the map. x indicates longitudal position and y indicates latitudal position
        /// </summary>
        /// <param name="latPer">The percent (between 0 and 1) that the point is from the bottom of the map</param>
        /// <param name="lonPer">The percent (between 0 and 1) that the point is from the left of the map</param>
        public void AddPoint(double latPer, double lonPer)
        {
            //Calculating the map relative points from the Latitude and Longitude.
            int X = Convert.ToInt32(lonPer * (width - 1));
            // Rows are flipped because bitmap row 0 is the top. With width 201 and height 101,
            // lonPer 0.5 and latPer 0.25 give X 100 and Y 75.
            int Y = Convert.ToInt32((1 - latPer) * (height - 1));

            //need to make sure nothing else isn't going to read the list before
            //it's been updated.
            if (Monitor.TryEnter(_locker))
            {
                // If another thread holds the lock, the point is dropped rather than waited for.
                // The finally block always releases the lock.
                try
                {
                    //Adding the point to the queue.
                    HeatPoints.Add(new HeatPoint(X, Y, HEATPOINT_INTENSITY));
                    
                    //If the amount of points that have been processed are great than the number that can
                    //fit on the display, then discard the first point so that the oldest point is the one
                    //that gets removed.
                    if (HeatPoints.Count > NUM_HEATPOINTS)
                        HeatPoints.RemoveAt(0);
                }
                catch
                { }
                finally
                {
                    Monitor.Exit(_locker);
                }
            }
        }

        public void Clear()
        {
            // Unlike AddPoint, this waits for the lock.
            lock (_locker)
            {
                HeatPoints.Clear();
            }
        }

        /// <summary>
        /// Function to plot the heat map based on the data points provided and the initial size information provided.
        /// </summary>
        /// <returns>Bitmap image that contains the HeatMap coloring</returns>
        public Bitmap Plot()
        {
            Bitmap bColorHeatMap;

            // Plot returns a new bitmap on each call, while the mask itself is reused.
            bMap = this.CreateIntensityMask(bMap, this.HeatPoints);
            bColorHeatMap = this.Colorize(bMap);

            return bColorHeatMap;
        }

        private Bitmap Colorize(Bitmap Mask)
        {
            // ARGB is needed so that MakeTransparent can clear the background.
            Bitmap ReturnMap = new Bitmap(Mask.Width, Mask.Height, PixelFormat.Format32bppArgb);

            Graphics ColorMapCanvas = Graphics.FromImage(ReturnMap);
            ImageAttributes imgAttributes = new ImageAttributes();
            ColorMapCanvas.Clear(Color.Transparent);

            // The remap table depends on the darkest pixel of this mask, so it is rebuilt on every
            // Plot.
            imgAttributes.SetRemapTable(this.RecolorHeatMapSpectrum(Mask));

            ColorMapCanvas.DrawImage(Mask,
                new Rectangle(0, 0, Mask.Width, Mask.Height),
                0, 0,
                Mask.Width, Mask.Height, GraphicsUnit.Pixel, imgAttributes);

            // Only pixels of exactly this colour become transparent.
            ReturnMap.MakeTransparent(Color.FromArgb(200, 0, 0, 0));

            return ReturnMap;
        }

        private double ConvertDegreesToRadians(double degrees)
        {
            // For example, 90° gives π/2.
            double radians = (Math.PI / 180) * degrees;
            return (radians);
        }

        private Bitmap CreateIntensityMask(Bitmap bSurface, List<HeatPoint> aHeatPoints)
        {
            Graphics gSurface = Graphics.FromImage(bSurface);
            // White means no heat. Each point adds translucent black, so overlapping bearings
            // darken.
            gSurface.Clear(Color.White);

            //lock the heat point list up and copy it for processing!
            List<HeatPoint> pointsCopy;
            // The lock covers only the copy, so drawing does not keep AddPoint out. The lock
            // object is static, so one held lock blocks every instance.
            lock (_locker)
            {
                pointsCopy = this.HeatPoints.ToList();
            }

            foreach (HeatPoint p in pointsCopy)
            {
                DrawHeatPoint(gSurface, p, this.radiusSize[this.SearchAreaSize]);
            }
            return bSurface;
        }

        private void DrawHeatPoint(Graphics Canvas, HeatPoint HeatPoint, double Radius)
        {
            List<Point> points = new List<Point>();
            Point curPoint;
            Point[] pointsOfPills;
            const float DECREASE_BY = 1.0f / 255.0f;
            const byte MIN_ALPHA = 127;

            // 360 / 9 is integer division, giving 40. The loop yields 10 points, and the one at
            // 360° repeats 0° to close the polygon.
            const double INTERVAL = 360 / 9;
            for (double degrees = 0; degrees <= 360; degrees += INTERVAL)
            {
                curPoint = new Point
                {
                    X = Convert.ToInt32(HeatPoint.X + (Radius * Math.Cos(ConvertDegreesToRadians(degrees)))),
                    Y = Convert.ToInt32(HeatPoint.Y + (Radius * Math.Sin(ConvertDegreesToRadians(degrees))))
                };
                points.Add(curPoint);
            }

            pointsOfPills = points.ToArray();

            // In a path gradient, blend position 0 is the boundary and 1 is the centre. The point
            // fades from transparent at the edge to black at the given alpha.
            PathGradientBrush CircleBrush = new PathGradientBrush(pointsOfPills);
            {   //Here is the secret sauce that is used in creating the shades of gray that
                //are used to dispace the heat that the indivudal points produce.
                //it is essentially creating a curve and plotting it w/in a three channel
                //graph so the percentage of HEATPOINT_INTENSITY gets blended from 0 to
                //within the timeframe of percentages placed in the positions
                ColorBlend oBlend =
                    new ColorBlend(3)
                    {//The next three lines are functions. When HeatPoint.Intensity = 255,
                        //Position[1] equals 100% and when Intensity = 20, Position[1] = 0.918
                        //our HEATPOINT_INTENSITY is set a 20 so this isn't very impactful, but
                        //should a higher intensity be needed to provide proper blending along
                        //the DF Bearing then the default is allowed for inside this math. really
                        //a higher intensity doesn't compare here...this is specific to the size 
                        //of the pills in addition
                        Positions = new float[] { 0, (byte)(HeatPoint.Intensity - (HeatPoint.Intensity - MIN_ALPHA) * 2) * DECREASE_BY, 1 },                                     //Positions
                        Colors = new Color[] {   Color.FromArgb(0, Color.White), 
                                                Color.FromArgb(HeatPoint.Intensity,  Color.Black),
                                                Color.FromArgb(HeatPoint.Intensity, Color.Black)
                                            }
                    };
                // For intensity 127 the middle position is 127/255, about 0.498. The byte cast
                // wraps negative results, which is how 255 gives -1, then 255, then 1.0.
                CircleBrush.InterpolationColors = oBlend;
                Canvas.FillPolygon(CircleBrush, pointsOfPills);
            }
        }

        private ColorMap[] RecolorHeatMapSpectrum(Bitmap Mask)
        {
            // Stays 255 if every pixel is white, giving ReScaleKeys a span of 0. For example, a
            // darkest red of 55 gives a span of 200.
            int Min = 0xFF;

            //This loop iteratres through our final map and determins what our
            //minimum Red color is that has been found.  It can be any value
            //in the byte, but will assume 255 if nothing found.
            for (int y = 0; y < Mask.Height; y++)
            {
                for (int x = 0; x < Mask.Width; x++)
                {
                    // Red alone suffices because the mask is drawn only in white and black, so R,
                    // G and B are equal.
                    int iChannel = Mask.GetPixel(x, y).R;

                    if (iChannel < Min)
                        Min = iChannel;
                }
            }

            //This recalulates the Colormap so that the original indications
            //are balanced between these new scaled numbers.  So instead of ranging
            //from low power to high power 0 to 255+.  It now is balanced between
            //the minimum we found and 255.  (High Power - Low Power) + Scaling
            this.colorMap.ReScaleKeys(Convert.ToUInt64((255 - Min)), this.ColorizationPercentage);
            
            //Now that we have reset the colormap to the power levels being recorded we
            //can make that colormap that imaging colormap and return it for use!
            return this.colorMap.GetImagingColorMap(256);
        }

        /// <summary>
        /// Static, so it is shared by all heat maps.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Simple bitmap for use in the map
        /// </summary>
        private Bitmap bMap;

        /// <summary>
        /// defines the height of the map
        /// </summary>
        private readonly int height;

        /// <summary>
        /// Defines the width of the map
        /// </summary>
        private readonly int width;
    }
}
