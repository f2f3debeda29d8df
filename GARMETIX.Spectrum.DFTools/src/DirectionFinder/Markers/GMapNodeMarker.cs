using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// A remote node on the map. The tooltip names the node, its description and its address.
    /// </summary>
    [Serializable]
    public abstract class GMapNodeMarker : GMapMarker
    {
        protected GMapNodeMarker(PointLatLng p) : base(p) { }

        public int NodeID { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
        public Image mImage { get; set; }

        public new string ToolTipText
        {
            get { return "Node " + NodeID.ToString() + "\n" + Description + "\n" + Address; }
        }
    }
}
