/*
 * Site map marker that draws mImage, or the highlighted sImage when its SiteID equals the static
 * SelectedSiteID shared by every marker of this type. Subclasses such as GMapAMMarker set mImage,
 * which rendering needs.
 */
using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    [Serializable]
    public class GMapCALVEFENMarker : GMapMarker, IDisposable
    {
        /// <summary>
        /// Starts at -1, so until it is set only a marker whose SiteID is -1 draws highlighted.
        /// </summary>
        private static int selectedSiteID = -1;
        public Image sImage = Properties.Resources.marker_highlighted;
        public GMapCALVEFENMarker(PointLatLng p) : base(p) { }
        public static int SelectedSiteID { get { return selectedSiteID; } set { selectedSiteID = value; } }
        public double Frequency { get; set; }
        public string License { get; set; }
        public Image mImage { get; set; }
        public int SiteID { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Declared with new, so a call through a GMapMarker reference runs the base Dispose
        /// instead.
        /// </summary>
        public new void Dispose()
        {
            sImage.Dispose();
            sImage = null;
            mImage.Dispose();
            mImage = null;
            System.GC.SuppressFinalize(this);
        }

        public override void OnRender(Graphics g)
        {
            if (SiteID == SelectedSiteID)
            {
                // The highlighted image is drawn 2 px left of and 8 px above the marker's local
                // position.
                g.DrawImage(sImage, this.LocalPosition.X - 2, this.LocalPosition.Y - 8, sImage.Width, sImage.Height);
            }
            else
            {
                g.DrawImage(this.mImage, this.LocalPosition.X, this.LocalPosition.Y, this.mImage.Width, this.mImage.Height);
            }
        }
    }
}
