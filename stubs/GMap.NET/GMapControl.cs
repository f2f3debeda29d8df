// Stand-in for GMap.NET.WindowsForms.GMapControl: a map view with a centre position and zoom over
// the Web-Mercator projection. It draws a plain background (no tiles) and the overlays' items; it
// pans with the right button, zooms with the wheel and raises the marker enter/leave/click events.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.MapProviders;

namespace GMap.NET.WindowsForms
{
    public class GMapControl : UserControl
    {
        PointLatLng position;
        double zoom = 2;
        GMapProvider mapProvider = GMapProviders.EmptyProvider;
        Point dragStart;
        GPoint dragCenter;
        bool dragging;

        public GMapControl()
        {
            DoubleBuffered = true;
            BackColor = Color.WhiteSmoke;
            Overlays = new OverlayList(this);
        }

        public event MarkerEnter OnMarkerEnter;
        public event MarkerLeave OnMarkerLeave;
        public event MarkerClick OnMarkerClick;
        public event MapZoomChanged OnMapZoomChanged;
        public event PositionChanged OnPositionChanged;

        public ObservableCollection<GMapOverlay> Overlays { get; private set; }
        public GMaps Manager { get { return GMaps.Instance; } }
        /// <summary>
        /// Only stored here: no tile cache is kept or read, because this control never loads tiles,
        /// while GMap.NET uses this folder for its map cache.
        /// </summary>
        public string CacheLocation { get; set; }
        public int MinZoom { get; set; } = 2;
        public int MaxZoom { get; set; } = 17;

        /// <summary>Callers redraw from node and timer threads: the redraw is queued on the map's own thread (Mono's
        /// double buffer is freed twice when it is invalidated from another thread while it paints).</summary>
        public new void Invalidate() { Invalidate(false); }

        public new void Invalidate(bool invalidateChildren)
        {
            if (InvokeRequired)
                BeginInvoke(new MethodInvoker(() => base.Invalidate(invalidateChildren)));
            else
                base.Invalidate(invalidateChildren);
        }

        public GMapProvider MapProvider
        {
            get { return mapProvider; }
            set { mapProvider = value; Invalidate(); }
        }

        /// <summary>Centre of the view.</summary>
        public PointLatLng Position
        {
            get { return position; }
            set
            {
                position = value;
                UpdateAll();
                OnPositionChanged?.Invoke(position);
            }
        }

        public double Zoom
        {
            get { return zoom; }
            set
            {
                double z = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                if (z == zoom) return;
                zoom = z;
                UpdateAll();
                OnMapZoomChanged?.Invoke();
            }
        }

        int IntZoom { get { return (int)Math.Floor(zoom); } }
        PureProjection Projection { get { return mapProvider.Projection; } }

        /// <summary>Area in view: top-left to bottom-right corner of the control.</summary>
        public RectLatLng ViewArea
        {
            get
            {
                PointLatLng tl = FromLocalToLatLng(0, 0), br = FromLocalToLatLng(Width, Height);
                return new RectLatLng(tl.Lat, tl.Lng, br.Lng - tl.Lng, tl.Lat - br.Lat);
            }
        }

        GPoint Origin
        {
            get
            {
                GPoint c = Projection.FromLatLngToPixel(position, IntZoom);
                return new GPoint(c.X - Width / 2, c.Y - Height / 2);
            }
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            GPoint o = Origin;
            return Projection.FromPixelToLatLng(o.X + x, o.Y + y, IntZoom);
        }

        public GPoint FromLatLngToLocal(PointLatLng point)
        {
            GPoint p = Projection.FromLatLngToPixel(point, IntZoom), o = Origin;
            return new GPoint(p.X - o.X, p.Y - o.Y);
        }

        Point ToLocal(PointLatLng p)
        {
            GPoint g = FromLatLngToLocal(p);
            return new Point((int)g.X, (int)g.Y);
        }

        public void UpdateMarkerLocalPosition(GMapMarker marker)
        {
            Point p = ToLocal(marker.Position);
            marker.LocalPosition = new Point(p.X + marker.Offset.X, p.Y + marker.Offset.Y);
            Invalidate();
        }

        public void UpdateRouteLocalPosition(GMapRoute route)
        {
            var pts = route.Points.ToArray().Select(ToLocal).ToList();
            route.LocalPoints.Clear();
            route.LocalPoints.AddRange(pts);
            Invalidate();
        }

        public void UpdatePolygonLocalPosition(GMapPolygon polygon)
        {
            var pts = polygon.Points.ToArray().Select(ToLocal).ToList();
            polygon.LocalPoints.Clear();
            polygon.LocalPoints.AddRange(pts);
            Invalidate();
        }

        void UpdateAll()
        {
            foreach (var o in Overlays.ToArray())
            {
                foreach (var m in o.Markers.Snapshot()) if (m != null) UpdateMarkerLocalPosition(m);
                foreach (var r in o.Routes.Snapshot()) if (r != null) UpdateRouteLocalPosition(r);
                foreach (var p in o.Polygons.Snapshot()) if (p != null) UpdatePolygonLocalPosition(p);
            }
            Invalidate();
        }

        /// <summary>Centres on the visible markers of the overlay with this id (all overlays if null) at the largest zoom showing them all.</summary>
        public bool ZoomAndCenterMarkers(string overlayId)
        {
            var points = Overlays.Where(o => overlayId == null || o.Id == overlayId)
                .SelectMany(o => o.Markers.Snapshot()).Where(m => m != null && m.IsVisible).Select(m => m.Position).ToList();
            return ZoomAndCenter(points);
        }

        public bool ZoomAndCenterRoute(MapRoute route)
        {
            return route != null && ZoomAndCenter(route.Points.ToList());
        }

        bool ZoomAndCenter(System.Collections.Generic.List<PointLatLng> points)
        {
            if (points.Count == 0) return false;
            double top = points.Max(p => p.Lat), bottom = points.Min(p => p.Lat), left = points.Min(p => p.Lng), right = points.Max(p => p.Lng);
            int z = MaxZoom;
            for (; z > MinZoom; z--)
            {
                GPoint tl = Projection.FromLatLngToPixel(top, left, z), br = Projection.FromLatLngToPixel(bottom, right, z);
                if (br.X - tl.X <= Width && br.Y - tl.Y <= Height) break;
            }
            zoom = z;
            Position = new PointLatLng((top + bottom) / 2, (left + right) / 2);
            OnMapZoomChanged?.Invoke();
            return true;
        }

        /// <summary>
        /// Only the background colour and the visible overlays are painted. No map tiles are
        /// fetched or drawn, whatever MapProvider is set, whereas GMap.NET draws the provider's
        /// tiles under the overlays.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var o in Overlays.ToArray())
                if (o.IsVisibile) o.Render(e.Graphics);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Overlays != null) UpdateAll();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right)
            {
                dragging = true;
                dragStart = e.Location;
                dragCenter = Projection.FromLatLngToPixel(position, IntZoom);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging)
            {
                Position = Projection.FromPixelToLatLng(dragCenter.X - (e.X - dragStart.X), dragCenter.Y - (e.Y - dragStart.Y), IntZoom);
            }
            else
            {
                foreach (var o in Overlays.ToArray())
                {
                    if (!o.IsVisibile) continue;
                    foreach (var m in o.Markers.Snapshot())
                    {
                        if (m == null) continue;
                        bool over = m.IsVisible && m.IsHitTestVisible && m.LocalArea.Contains(e.Location);
                        if (over && !m.IsMouseOver)
                        {
                            m.IsMouseOver = true;
                            OnMarkerEnter?.Invoke(m);
                            Invalidate();
                        }
                        else if (!over && m.IsMouseOver)
                        {
                            m.IsMouseOver = false;
                            OnMarkerLeave?.Invoke(m);
                            Invalidate();
                        }
                    }
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var o in Overlays.ToArray().Reverse())
            {
                var m = o.Markers.Snapshot().LastOrDefault(x => x != null && x.IsVisible && x.IsHitTestVisible && x.LocalArea.Contains(e.Location));
                if (m != null)
                {
                    OnMarkerClick?.Invoke(m, e);
                    return;
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Zoom = Math.Floor(zoom) + (e.Delta > 0 ? 1 : -1);
        }

        class OverlayList : ObservableCollection<GMapOverlay>
        {
            readonly GMapControl map;
            public OverlayList(GMapControl map) { this.map = map; }

            protected override void InsertItem(int index, GMapOverlay item)
            {
                base.InsertItem(index, item);
                item.Control = map;
                map.UpdateAll();
            }

            protected override void RemoveItem(int index)
            {
                this[index].Control = null;
                base.RemoveItem(index);
                map.Invalidate();
            }
        }
    }
}
