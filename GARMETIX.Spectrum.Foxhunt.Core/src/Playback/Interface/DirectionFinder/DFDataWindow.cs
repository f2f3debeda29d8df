using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder
{
    /// <summary>
    /// DF page of standalone playback: the signal and quality charts of ZoomedDFView, and beside
    /// them the filter page that the Filter Analysis button opens.
    /// </summary>
    public partial class DFDataWindow : UserControl
    {
        public DFDataWindow()
        {
            InitializeComponent();
            btnFilterAnalysis.Click += BtnFilterAnalysis_Click;
        }

        public DataSourceDF DataSource
        {
            get { return zoomedDFView.DataSource; }
        }

        public void AddFilterControl(FilteringView filter)
        {
            panelFilter.Controls.Add(filter);
        }

        public void CurrentTime(int index)
        {
            zoomedDFView.UpdateCurrent(index);
        }

        public void LoadDisabledIndices(List<int> indices)
        {
            zoomedDFView.LoadDisabledIndices(indices);
        }

        public void Release()
        {
            zoomedDFView.Release();
            panelFilter.Controls.Clear();
        }

        public void Setup(DataSourceDF dataSource)
        {
            zoomedDFView.DataSource = dataSource;
            zoomedDFView.PlotData();
        }

        private void BtnFilterAnalysis_Click(object sender, EventArgs e)
        {
            panelFilter.Visible = true;
        }
    }
}
