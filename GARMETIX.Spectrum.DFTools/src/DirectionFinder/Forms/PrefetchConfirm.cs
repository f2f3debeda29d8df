using System;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Forms
{
    /// <summary>
    /// Asks how deep to prefetch the visible area: one line per zoom level from the minimum, with
    /// the number of tiles needed down to that level. SelectedZoom is the number of levels chosen.
    /// </summary>
    public partial class PrefetchConfirm : Form
    {
        private readonly int minZoom;

        public PrefetchConfirm(int currentZoom, RectLatLng area, int minZoom, int maxZoom, int levels)
        {
            InitializeComponent();
            this.minZoom = minZoom;
            long total = 0;
            for (int z = minZoom; z <= Math.Min(maxZoom, minZoom + levels - 1); z++)
            {
                total += GMapProviders.BingMap.Projection.GetAreaTileList(area, z, 0).Count;
                zoomList.Items.Add(new ZoomTileCounter(z, string.Format("Zoom {0}: {1} tiles", z, total)));
            }
            zoomList.DisplayMember = "Description";
            zoomList.SelectedIndex = Math.Max(0, Math.Min(zoomList.Items.Count - 1, currentZoom - minZoom));
        }

        /// <summary>
        /// Number of zoom levels to fetch, starting at the minimum zoom.
        /// </summary>
        public int SelectedZoom
        {
            get { return ((ZoomTileCounter)zoomList.SelectedItem).Zoom - minZoom + 1; }
        }
    }
}
