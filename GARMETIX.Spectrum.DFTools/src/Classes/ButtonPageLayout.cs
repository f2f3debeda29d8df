/*
 * Builds the side-button column that the navigation pages' designer code fills: each page passes
 * its buttons top to bottom and gets them in a one-column table docked over the whole page.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.Classes
{
    internal static class ButtonPageLayout
    {
        /// <summary>
        /// Styles a navigation page's buttons alike and stacks them in equal rows with 5 px gaps; a null leaves
        /// its row empty.
        /// </summary>
        internal static void LayoutButtons(Control page, params ButtonBase[] buttons)
        {
            // Button i sits in row 2i with a gap row at each odd index between, so n buttons need
            // 2n - 1 rows; six give 11.
            var table = new TableLayoutPanel { ColumnCount = 1, Dock = DockStyle.Fill, RowCount = 2 * buttons.Length - 1 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            for (int i = 0; i < buttons.Length; i++)
            {
                if (i > 0)
                    table.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
                // Gap rows are absolute, so the button rows split what is left equally.
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / buttons.Length));
                ButtonBase b = buttons[i];
                if (b == null)
                    continue;
                b.BackColor = Color.FromArgb(224, 224, 224);
                b.Dock = DockStyle.Fill;
                b.FlatAppearance.BorderColor = Color.Black;
                b.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
                b.FlatStyle = FlatStyle.Flat;
                b.ForeColor = Color.Black;
                b.Margin = new Padding(0);
                b.TextAlign = ContentAlignment.MiddleCenter;
                // A check box is drawn as a button whose checked colour matches the pressed
                // colour, so it looks held down while checked.
                if (b is CheckBox box)
                {
                    box.Appearance = Appearance.Button;
                    box.TextAlign = ContentAlignment.MiddleCenter;
                    box.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
                }
                // Row 2i skips the gap rows.
                table.Controls.Add(b, 0, 2 * i);
            }
            page.Controls.Add(table);
        }
    }
}
