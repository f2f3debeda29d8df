/*
 * Draws a two-point measuring ruler on a GMap control and lets the user drag either end. The
 * constructor places both anchors and the line joining them in a dedicated overlay, and subscribes
 * to the map's marker and mouse events. Hovering over an anchor selects it, and a left press
 * starts dragging it. Each move then recomputes the anchor's geographic position, rebuilds the
 * line from both anchors and rewrites the distance label on the second anchor. Mouse up, or a
 * second press, ends the drag, and Close removes the overlay and disposes the anchors.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    using GMap.NET;
    using GMap.NET.WindowsForms;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;

    public class MapRuler
    {
        #region Variables
        private GMapPolygonMarker _anchor1 = null;
        private GMapPolygonMarker _anchor2 = null;
        /// <summary>
        /// Anchor under the cursor. It is set by OnMarkerEnter only while no drag is running and
        /// cleared on leave, on mouse up or on a second press; a drag can only start while it is
        /// non-null.
        /// </summary>
        private GMapMarker _currentAnchor = null;
      
        private GMapControl _map = null;
        private GMapOverlay _overlay = null;
        private GMapRoute _route = null;


        /// <summary>
        /// Cursor offset from the anchor's horizontal centre and top edge, captured when the drag
        /// starts so the anchor keeps its place under the cursor instead of jumping.
        /// </summary>
        private Point draggingOffset = new Point();
        private bool isDragging;
        #endregion

        #region Constructor
        public MapRuler(GMapControl map)
        {
            this._map = map;

            _map.OnMarkerEnter += new MarkerEnter(map_OnMarkerEnter);
            _map.OnMarkerLeave += new MarkerLeave(map_OnMarkerLeave);
            _map.MouseDown += new MouseEventHandler(map_MouseDown);
            _map.MouseUp += new MouseEventHandler(map_MouseUp);
            _map.MouseMove += new MouseEventHandler(map_MouseMove);

            // Each anchor sits a sixth of the visible longitude span from the centre, so the two
            // are a third of the view apart on the centre latitude; for a view 0.6 degrees wide
            // they land at centre -0.1 and centre +0.1.
            double topThird = _map.ViewArea.WidthLng / 6;
            this._anchor1 = new GMapPolygonMarker(new PointLatLng(map.Position.Lat, map.Position.Lng - topThird));
            this._anchor2 = new GMapPolygonMarker(new PointLatLng(map.Position.Lat, map.Position.Lng + topThird));

            // Safe to call before the route exists because it only reads the two anchor positions.
            this.CalculateDistance();
            this._anchor2.ShowInfo = true;

            this._route = new GMapRoute(new List<PointLatLng>
            {
                this._anchor1.Position,
                this._anchor2.Position
            }, "Distance")
            { Stroke = new Pen(Color.FromArgb(141, 168, 246), 3) };

            this._overlay = new GMapOverlay("Distance");

            this._overlay.Markers.Add(this._anchor1);
            this._overlay.Markers.Add(this._anchor2);
            this._overlay.Routes.Add(this._route);

            this._map.Overlays.Add(this._overlay);
        }

        #endregion

        #region Methods
        /// <summary>
        /// After this call every field is null, so the ruler instance must not be used again.
        /// </summary>
        public void Close()
        {
            this._overlay.Markers.Clear();
            this._overlay.Routes.Clear();

            this._map.Overlays.Remove(this._overlay);

            this._anchor1.Dispose();
            this._anchor2.Dispose();
            this._anchor1 = this._anchor2 = null;

            this._route = null;
            this._overlay = null;
        }

        private void CalculateDistance()
        {
            // GetDistance on the map's projection gives kilometres; for example 10 km becomes 6.21
            // mi, and both values are shown to two decimals on separate lines.
            double kilometerDistance = _map.MapProvider.Projection.GetDistance(this._anchor1.Position, this._anchor2.Position);
            double milesDistance = kilometerDistance * 0.621371;

            this._anchor2.InfoText = String.Format("{0} km\n{1} mi", 
                                                    kilometerDistance.ToString("0.00"), 
                                                    milesDistance.ToString("0.00"));
        }
        #endregion Methods

        #region Map Events
        /// <summary>
        /// A press while a drag is running ends it, so a drag can be finished by clicking as well
        /// as by releasing.
        /// </summary>
        private void map_MouseDown(object sender, MouseEventArgs e)
        {
            //If already dragging, then stop.
            if (isDragging)
            {
                isDragging = false;
                _currentAnchor = null;
            }
            else
            if (e.Button == MouseButtons.Left && this._currentAnchor != null)
            {
                //If not dragging, then start dragging.
                isDragging = true;
                // Example: an anchor at local (100,200) with width 20, pressed at (112,205), gives
                // an offset of (112-110, 205-200) = (2,5).
                draggingOffset.X = e.X - (this._currentAnchor.LocalPosition.X + this._currentAnchor.Size.Width / 2);
                draggingOffset.Y = e.Y - (this._currentAnchor.LocalPosition.Y);
            }
        }

        private void map_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this._currentAnchor != null && isDragging)
            {
                // This reverses the offset: X lands on the anchor's horizontal centre and Y on its
                // top edge plus its height. With offset (2,5) and height 30, a cursor at (150,260)
                // converts local (148,285) to lat/lng.
                PointLatLng pos = _map.FromLocalToLatLng((e.X - draggingOffset.X), (e.Y + (this._currentAnchor.Size.Height - draggingOffset.Y)));

                this._currentAnchor.Position = pos;
              
                // The route keeps its own point list, so it is rebuilt from both anchors on each
                // move; UpdateRouteLocalPosition then reprojects it to pixels before Refresh
                // repaints.
                this._route .Points.Clear();
                this._route.Points.AddRange(new PointLatLng[] { this._anchor1.Position, this._anchor2.Position });
                this.CalculateDistance();

                this._map.UpdateRouteLocalPosition(this._route);

                this._map.Refresh();
            }
        }

        private void map_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
            this._currentAnchor = null;
        }

        private void map_OnMarkerEnter(GMapMarker item)
        {
            if (!isDragging)
            {
                // The as cast yields null for other marker types, which never equals either anchor
                // created in the constructor.
                if ((item as GMapPolygonMarker) == this._anchor1)
                {
                    this._currentAnchor = this._anchor1;
                    return;
                }

                if ((item as GMapPolygonMarker) == this._anchor2)
                {
                    this._currentAnchor = this._anchor2;
                    return;
                }
            }
        }

        private void map_OnMarkerLeave(GMapMarker item)
        {
            if (!isDragging && item == this._currentAnchor)
            {
                this._currentAnchor = null;
            }
        }
         #endregion Map Events
    }
}
