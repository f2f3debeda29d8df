/*
 * Holds a public details list view that owners fill with one row per satellite. Reset empties it.
 */
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.GPS.Controls
{
    /// <summary>
    /// Satellites in view: one row per satellite with SNR, azimuth, elevation and time.
    /// </summary>
    public class SatelliteControl : UserControl
    {
        public ListView satellitesListView;

        public SatelliteControl()
        {
            // Ascending sorting orders rows by the first column's text as strings, so satellite
            // "10" comes before "9".
            satellitesListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, Sorting = SortOrder.Ascending };
            // The Satellite column is 80 pixels wide and the other four are 50.
            foreach (var column in new[] { "Satellite", "SNR", "Azimuth", "Elevation", "Time" })
                satellitesListView.Columns.Add(column, column == "Satellite" ? 80 : 50);
            Controls.Add(satellitesListView);
        }

        public void Reset()
        {
            satellitesListView.Items.Clear();
        }
    }
}
