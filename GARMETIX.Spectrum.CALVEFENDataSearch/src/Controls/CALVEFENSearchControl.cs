/*
 * Edits a CALVEFENSearchParameters object and shows the results of searching with it. The
 * SearchParameters setter copies a parameter object into the controls, and Commit copies the
 * controls back into that same object. Commit then runs a new CALVEFENQueryEngine over the
 * connection's CALVEFENData, and the engine's complete event binds the results' SiteTable to the
 * grid and forwards the event. The state and city lists come from the connection's RealData, so
 * DataConnection must be set before states can be picked or a search run. Grid selection and the
 * SelectedSite setter both end in resultsGrid_SelectionChanged, which reports the current row's
 * SiteID.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Controls
{
    /// <summary>
    /// Detailed search pad: circle (centre from the map, one radius for every database) or
    /// city/state search over the loaded CALVEFEN data, with database, frequency and STC filters.
    /// The results are listed; selecting one raises DataRowSelected with its SiteID.
    /// </summary>
    public partial class CALVEFENSearchControl : UserControl
    {
        public delegate void SearchCompleteEventHandler(object sender, CALVEFENSearchCompleteEventArgs e);
        public delegate void DataRowSelectedEventHandler(object sender, DataRowSelectedEventArgs e);

        public event SearchCompleteEventHandler SearchComplete;
        public event DataRowSelectedEventHandler DataRowSelected;

        private CALVEFENDataConnection dataConnection;
        /// <summary>
        /// Starts as a fresh object, so Commit works even if SearchParameters is never set.
        /// </summary>
        private CALVEFENSearchParameters searchParameters = new CALVEFENSearchParameters();
        private CALVEFENQueryEngine queryEngine;
        /// <summary>
        /// Set while new results are bound, so the grid's own first selection is not reported.
        /// </summary>
        private bool binding;

        public CALVEFENSearchControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The loaded data to search; its states fill the state list.
        /// </summary>
        public CALVEFENDataConnection DataConnection
        {
            set
            {
                // Passing null empties the state list and makes Commit return without searching.
                // The city list is not touched here.
                dataConnection = value;
                stateCombo.Items.Clear();
                if (value != null)
                    stateCombo.Items.AddRange(value.RealData.StatesRegions.Select(row => row.State).ToArray());
            }
        }

        /// <summary>
        /// Shows these parameters; Commit writes the entries back into the same object.
        /// </summary>
        public CALVEFENSearchParameters SearchParameters
        {
            set
            {
                searchParameters = value;
                circleRadio.Checked = value.SearchType == CALVEFENSearchTypes.Circle;
                cityStateRadio.Checked = !circleRadio.Checked;
                circleCenter.Coordinates = value.CircleCenter;
                // Only the first radius is shown because Commit writes one radius for every
                // database. Each value is cast to decimal and must lie within its NumericUpDown's
                // range, 0 to 10000 for the radius and 0 to 100000 for the frequencies, or
                // assigning Value throws ArgumentOutOfRangeException.
                radiusUpDown.Value = (decimal)value.Radii[0];
                // The state must be set before the city. Selecting the state raises
                // SelectedIndexChanged, which refills the city list, so the city text can then
                // match an item of that list.
                stateCombo.Text = value.State;
                cityCombo.Text = value.City;
                // Indices 0 to 3 are GMF, AM, FM and TV, the same order Commit writes back.
                gmfCheck.Checked = value.DataBaseFilter[0];
                amCheck.Checked = value.DataBaseFilter[1];
                fmCheck.Checked = value.DataBaseFilter[2];
                tvCheck.Checked = value.DataBaseFilter[3];
                lowUpDown.Value = (decimal)value.FrequencyRange[0];
                highUpDown.Value = (decimal)value.FrequencyRange[1];
                stcText.Text = value.STC;
            }
        }

        public bool EnableSearch
        {
            set { searchButton.Enabled = value; }
        }

        /// <summary>
        /// Selects the result row of this SiteID (a site picked on the map).
        /// </summary>
        public int SelectedSite
        {
            set
            {
                // Scans the grid rows in order. A SiteID not among the results leaves the
                // selection as it is. Setting CurrentCell changes the selection, so a site chosen
                // here is also reported back through DataRowSelected.
                foreach (DataGridViewRow row in resultsGrid.Rows)
                {
                    if (row.DataBoundItem is DataRowView view && (int)view["SiteID"] == value)
                    {
                        resultsGrid.CurrentCell = row.Cells[0];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the search with the entries shown.
        /// </summary>
        public void Commit()
        {
            if (dataConnection == null)
                return;
            double radius = (double)radiusUpDown.Value;
            searchParameters.SearchType = circleRadio.Checked ? CALVEFENSearchTypes.Circle : CALVEFENSearchTypes.CityState;
            searchParameters.CircleCenter = circleCenter.Coordinates;
            // Writes one radius per database, in DataBaseFilter order. For 25.0 NM the array is
            // {25, 25, 25, 25}.
            searchParameters.Radii = new double[] { radius, radius, radius, radius };
            searchParameters.State = stateCombo.Text;
            searchParameters.City = cityCombo.Text;
            searchParameters.DataBaseFilter = new bool[] { gmfCheck.Checked, amCheck.Checked, fmCheck.Checked, tvCheck.Checked };
            searchParameters.FrequencyRange = new double[] { (double)lowUpDown.Value, (double)highUpDown.Value };
            searchParameters.STC = stcText.Text;

            // A new engine is built on every Commit and searches CALVEFENData, not the RealData
            // that fills the state and city lists.
            queryEngine = new CALVEFENQueryEngine(searchParameters) { CALVEFENDatabase = dataConnection.CALVEFENData };
            queryEngine.CALVEFENSearchComplete += queryEngine_CALVEFENSearchComplete;
            queryEngine.Commit();
        }

        private void queryEngine_CALVEFENSearchComplete(object sender, CALVEFENSearchCompleteEventArgs e)
        {
            binding = true;
            // Assigning DataSource raises SelectionChanged for the grid's first row while binding
            // is still true. SearchComplete is raised only after the grid shows the new rows.
            resultsGrid.DataSource = e.SearchResults.SiteTable;
            binding = false;
            if (SearchComplete != null)
                SearchComplete(this, e);
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            Commit();
        }

        private void stateCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            cityCombo.Items.Clear();
            // Matches by state name and takes the first match. An unknown name leaves the city
            // list empty.
            CALVEFENDataSet.StatesRegionsRow state = dataConnection.RealData.StatesRegions.FirstOrDefault(row => row.State == stateCombo.Text);
            if (state != null)
                cityCombo.Items.AddRange(state.GetCitiesRows().Select(row => row.City).ToArray());
        }

        private void resultsGrid_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no rows. Because the grid is bound to a
            // DataTable, each grid row's item is a DataRowView over a SiteTable row.
            DataRowView view = resultsGrid.CurrentRow == null ? null : resultsGrid.CurrentRow.DataBoundItem as DataRowView;
            if (view != null && !binding && DataRowSelected != null)
                DataRowSelected(this, new DataRowSelectedEventArgs((int)view["SiteID"]));
        }
    }
}
