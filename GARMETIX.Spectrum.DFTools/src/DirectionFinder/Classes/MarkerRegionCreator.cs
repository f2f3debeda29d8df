/*
 * Builds outlines for a rounded marker box with a small downward-pointing triangle on its bottom
 * edge. The main Create overload traces the outline clockwise as one closed GraphicsPath. Each
 * bottom corner can be either rounded or square. The shorter overloads fill in default values and
 * pass everything on to that method. CreateBottom draws just the bottom edge and the triangle as
 * lines on a new Bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    public abstract class MarkerRegionCreator
    {
        /// <summary>
        /// Each corner is one bit, and All (15) sets all four bits. Create checks each corner on
        /// its own with a bit mask, so values such as TopLeft | BottomRight can be combined.
        /// </summary>
        public enum RectangleCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            All = 15
        }

        /// <summary>
        /// Starts at the top-left corner and adds the top edge, the right edge, the bottom edge
        /// from right to left with the triangle, then the left edge. Each segment begins where the
        /// one before it ended, so the figure stays connected.
        /// </summary>
        public static GraphicsPath Create(int x, int y, int width, int height, int radius, int arrow, RectangleCorners corners)
        {
            // The triangle fits inside the given height. For example, height 40 with arrow 10
            // gives a box 30 high, and the triangle's tip reaches the original bottom at y + 40.
            height = height - arrow;
            int right = x + width;
            int bottom = y + height;
            int rightInner = right - radius;
            int bottomInner = bottom - radius;
            int leftInner = x + radius;
            int topInner = y + radius;
            int diameter = radius * 2;
            int arcX = right - diameter;
            int arcY = bottom - diameter;
            // The triangle's base runs from x + arrow to x + 2·arrow, and its tip lies straight
            // below the left end. With x = 0 and arrow = 10, the base is 10..20 and the tip is at
            // (10, bottom + 10). With arrow 0, all three points fall on x.
            int arrowStart = x + arrow;
            int arrowEnd = arrowStart + arrow;
            int arrowTip = arrowStart;
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.StartFigure();
            // A corner that is not rounded is drawn as two lines that meet at the square corner.
            // These run between the same inner points the arc would use, so the next edge still
            // starts where this one ended.
            if ((1 & (int)corners) == 1)
            {
                graphicsPath.AddArc(x, y, diameter, diameter, 180f, 90f);
            }
            else
            {
                graphicsPath.AddLine((float)x, (float)topInner, (float)x, (float)y);
                graphicsPath.AddLine((float)x, (float)y, (float)leftInner, (float)y);
            }
            graphicsPath.AddLine((float)leftInner, (float)y, (float)rightInner, (float)y);
            if ((2 & (int)corners) == 2)
            {
                graphicsPath.AddArc(arcX, y, diameter, diameter, 270f, 90f);
            }
            else
            {
                graphicsPath.AddLine((float)rightInner, (float)y, (float)right, (float)y);
                graphicsPath.AddLine((float)right, (float)y, (float)right, (float)topInner);
            }
            graphicsPath.AddLine((float)right, (float)topInner, (float)right, (float)bottomInner);
            if ((8 & (int)corners) == 8)
            {
                graphicsPath.AddArc(arcX, arcY, diameter, diameter, 0f, 90f);
            }
            else
            {
                graphicsPath.AddLine((float)right, (float)bottomInner, (float)right, (float)bottom);
                graphicsPath.AddLine((float)right, (float)bottom, (float)rightInner, (float)bottom);
            }
            // The bottom edge is traced from right to left. It leaves the edge at the base's right
            // end, goes down to the tip, and comes back up at the base's left end.
            graphicsPath.AddLine((float)rightInner, (float)bottom, (float)arrowEnd, (float)bottom);
            graphicsPath.AddLine((float)arrowEnd, (float)bottom, (float)arrowTip, (float)(bottom + arrow));
            graphicsPath.AddLine((float)arrowTip, (float)(bottom + arrow), (float)arrowStart, (float)bottom);
            graphicsPath.AddLine((float)arrowStart, (float)bottom, (float)leftInner, (float)bottom);
            if ((4 & (int)corners) == 4)
            {
                graphicsPath.AddArc(x, arcY, diameter, diameter, 90f, 90f);
            }
            else
            {
                graphicsPath.AddLine((float)leftInner, (float)bottom, (float)x, (float)bottom);
                graphicsPath.AddLine((float)x, (float)bottom, (float)x, (float)bottomInner);
            }
            graphicsPath.AddLine((float)x, (float)bottomInner, (float)x, (float)topInner);
            // Closes the figure by joining the end of the left edge back to the start of the
            // top-left segment.
            graphicsPath.CloseFigure();
            return graphicsPath;
        }

        public static GraphicsPath Create(Rectangle rect, int radius, int arrow, RectangleCorners c)
        {
            return MarkerRegionCreator.Create(rect.X, rect.Y, rect.Width, rect.Height, radius, arrow, c);
        }

        public static GraphicsPath Create(int x, int y, int width, int height, int radius, int arrow)
        {
            return MarkerRegionCreator.Create(x, y, width, height, radius, arrow, MarkerRegionCreator.RectangleCorners.All);
        }

        public static GraphicsPath Create(Rectangle rect, int radius)
        {
            return MarkerRegionCreator.Create(rect.X, rect.Y, rect.Width, rect.Height, radius, 0);
        }

        /// <summary>
        /// Uses radius 5, no triangle and all four corners rounded.
        /// </summary>
        public static GraphicsPath Create(int x, int y, int width, int height)
        {
            return MarkerRegionCreator.Create(x, y, width, height, 5, 0);
        }

        public static GraphicsPath Create(Rectangle rect)
        {
            return MarkerRegionCreator.Create(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// The bitmap is width by height in size. The bottom edge is drawn at the given y, and the
        /// triangle hangs below it. No arcs are drawn.
        /// </summary>
        public static Bitmap CreateBottom(int x, int y, int width, int height, int radius, int arrow, RectangleCorners corners)
        {
            Pen pen = new Pen(Color.Black);
            Bitmap bitmap = new Bitmap(width, height);
            Graphics graphics = Graphics.FromImage(bitmap);
            // Paints the control background colour first, so the lines are drawn over a solid
            // fill.
            graphics.FillRectangle(new SolidBrush(SystemColors.Control), x, y, width, height);
            height -= arrow;
            int right = x + width;
            int rightInner = right - radius;
            int leftInner = x + radius;
            int arrowStart = x + arrow;
            int arrowEnd = arrowStart + arrow;
            int arrowTip = arrowStart;
            // Only bits 8 and 4 (the bottom corners) are checked. A straight stub out to the outer
            // corner is drawn only when that corner is not rounded.
            if ((8 & (int)corners) != 8)
            {
                graphics.DrawLine(pen, right, y, rightInner, y);
            }
            graphics.DrawLine(pen, rightInner, y, arrowEnd, y);
            graphics.DrawLine(pen, arrowEnd, y, arrowTip, y + arrow);
            graphics.DrawLine(pen, arrowTip, y + arrow, arrowStart, y);
            graphics.DrawLine(pen, arrowStart, y, leftInner, y);
            if ((4 & (int)corners) != 4)
            {
                graphics.DrawLine(pen, leftInner, y, x, y);
            }
            return bitmap;
        }
    }
}
