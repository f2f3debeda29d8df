/*
 * Shows a loaded data file as two-column name/value rows. Setup clears the list and rebuilds it
 * from a DataFileEngine, and Release empties it again.
 */
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.FileViews
{
    /// <summary>
    /// File page of standalone playback: the data file's name, time span and record counts.
    /// </summary>
    public partial class FileDataWindow : UserControl
    {
        public FileDataWindow()
        {
            InitializeComponent();
        }

        public void Release()
        {
            listView.Items.Clear();
        }

        public void Setup(DataFileEngine dataSource)
        {
            // Clearing first lets Setup be called again for another file without adding a second
            // set of rows.
            listView.Items.Clear();
            Add("File", dataSource.Filename);
            Add("Start", dataSource.StartTime.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            Add("Stop", dataSource.StopTime.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            // The span drops fractional seconds: a start of 10:00:00.000 and a stop one day,
            // 02:30:15.400 later prints 1.02:30:15.
            Add("Duration", (dataSource.StopTime - dataSource.StartTime).ToString(@"d\.hh\:mm\:ss"));
            // A source with no data shows None instead of a record count; each of the five sources
            // is handled the same way.
            Add("DF Records", dataSource.DF.HasData ? dataSource.DF.NumberRecords.ToString() : "None");
            Add("SA Records", dataSource.SA.HasData ? dataSource.SA.NumberRecords.ToString() : "None");
            Add("RX Records", dataSource.RX.HasData ? dataSource.RX.NumberRecords.ToString() : "None");
            Add("DMM Records", dataSource.DMM.HasData ? dataSource.DMM.NumberRecords.ToString() : "None");
            Add("GPS Records", dataSource.GPS.HasData ? dataSource.GPS.NumberRecords.ToString() : "None");
        }

        private void Add(string name, string value)
        {
            listView.Items.Add(new ListViewItem(new[] { name, value }));
        }
    }
}
