/*
 * Builds a one-column table of three buttons. Each raises the inherited InputButtonPressed event
 * with a page key rather than with its caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.GPS.Controls.NavigationPages
{
    /// <summary>
    /// Chooses the GPS view's page: satellites, GPS information or the gyro compass.
    /// </summary>
    public class GPSViewMain : ButtonPage
    {
        public GPSViewMain()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            // Counts the table row for each button, from 0 to 2.
            int row = 0;
            foreach (var page in new[] { new[] { "Satellites", "Satellite" }, new[] { "GPS Info", "DFInfo" }, new[] { "Gyro Compass", "GyroComp" } })
            {
                // Three rows at 33.3 percent each split the height evenly.
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 33.3F));
                string key = page[1];
                var button = new NFCButton { Text = page[0], Dock = DockStyle.Fill, FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(224, 224, 224) };
                // The handler sends the captured key, so pressing "GPS Info" raises the event with
                // "DFInfo".
                button.Click += (s, e) => OnInputButtonPressed(new PropertyChangedEventArgs(key));
                table.Controls.Add(button, 0, row++);
            }
            Controls.Add(table);
        }
    }
}
