/*
 * Shows an int percentage in a grid as a bar. The column hands the base class a progress cell as
 * its template. The cell declares int values with a default of 0, clamps each value to 0..100 and
 * paints the bar and text over the normal background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Grid column whose cells show an int 0..100 as a progress bar with the percentage on it.
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewColumn
    {
        public DataGridViewProgressColumn() : base(new DataGridViewProgressCell())
        {
        }
    }

    public class DataGridViewProgressCell : DataGridViewTextBoxCell
    {
        public override Type ValueType
        {
            get { return typeof(int); }
        }

        /// <summary>
        /// New rows start at 0%.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get { return 0; }
        }

        /// <summary>
        /// A value that Convert.ToInt32 cannot convert, such as "abc", throws FormatException.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // Background and border as any cell; the bar and its text replace the content.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, "", errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            // Null and DBNull draw 0%. 150 clamps to 100 and -5 to 0.
            int percent = 0;
            if (value != null && value != DBNull.Value)
                percent = Math.Max(0, Math.Min(100, Convert.ToInt32(value)));
            // The bar is inset 2 px. The -5 keeps the right and bottom edges inside the cell
            // border.
            Rectangle bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, cellBounds.Width - 5, cellBounds.Height - 5);
            // A very small cell gets no bar.
            if (bar.Width <= 0 || bar.Height <= 0)
                return;
            graphics.FillRectangle(Brushes.White, bar);
            // Integer division rounds down: a 97 px bar at 37% fills 3589 / 100 = 35 px.
            graphics.FillRectangle(Brushes.LightGreen, bar.X, bar.Y, bar.Width * percent / 100, bar.Height);
            graphics.DrawRectangle(Pens.Gray, bar);
            // The text is centred on the whole bar, not on the filled part.
            TextRenderer.DrawText(graphics, percent + "%", cellStyle.Font, bar, Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
