// Stand-in for GMap.NET.WindowsForms overlays: an overlay holds markers, routes and polygons;
// each item draws itself in OnRender at the local (pixel) position the map gives it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using GMap.NET.MapProviders;

namespace GMap.NET.WindowsForms
{
    public enum MarkerTooltipMode { OnMouseOver, Never, Always }

    public delegate void MarkerEnter(GMapMarker item);
    public delegate void MarkerLeave(GMapMarker item);
    public delegate void MarkerClick(GMapMarker item, System.Windows.Forms.MouseEventArgs e);
    public delegate void MapZoomChanged();
    public delegate void PositionChanged(PointLatLng point);

    /// <summary>List that tells its overlay about every item put in or taken out.</summary>
    public class OverlayItems<T> : Collection<T> where T : class
    {
        readonly Action<T> added;
        readonly Action changed;
        internal OverlayItems(Action<T> added, Action changed) { this.added = added; this.changed = changed; }

        internal T[] Snapshot()
        {
            lock (this) return this.ToArray();
        }

        protected override void InsertItem(int index, T item)
        {
            lock (this) base.InsertItem(index, item);
            if (item != null) added(item);
            changed();
        }

        protected override void SetItem(int index, T item)
        {
            lock (this) base.SetItem(index, item);
            if (item != null) added(item);
            changed();
        }

        protected override void RemoveItem(int index)
        {
            lock (this) base.RemoveItem(index);
            changed();
        }

        protected override void ClearItems()
        {
            lock (this) base.ClearItems();
            changed();
        }
    }

    public class GMapOverlay
    {
        public GMapOverlay() : this(null) { }

        public GMapOverlay(string id)
        {
            Id = id;
            Markers = new OverlayItems<GMapMarker>(m => { m.Overlay = this; Control?.UpdateMarkerLocalPosition(m); }, Invalidate);
            Routes = new OverlayItems<GMapRoute>(r => { r.Overlay = this; Control?.UpdateRouteLocalPosition(r); }, Invalidate);
            Polygons = new OverlayItems<GMapPolygon>(p => { p.Overlay = this; Control?.UpdatePolygonLocalPosition(p); }, Invalidate);
        }

        public string Id { get; set; }
        public bool IsVisibile { get; set; } = true;
        public GMapControl Control { get; internal set; }
        public OverlayItems<GMapMarker> Markers { get; private set; }
        public OverlayItems<GMapRoute> Routes { get; private set; }
        public OverlayItems<GMapPolygon> Polygons { get; private set; }

        public void Clear()
        {
            Markers.Clear();
            Routes.Clear();
            Polygons.Clear();
        }

        void Invalidate()
        {
            Control?.Invalidate();
        }

        internal void Render(Graphics g)
        {
            foreach (var p in Polygons.Snapshot()) if (p != null && p.IsVisible) p.OnRender(g);
            foreach (var r in Routes.Snapshot()) if (r != null && r.IsVisible) r.OnRender(g);
            foreach (var m in Markers.Snapshot())
            {
                if (m == null || !m.IsVisible) continue;
                if (!m.DisableRegionCheck && Control != null && !Control.ClientRectangle.IntersectsWith(m.LocalArea)) continue;
                m.OnRender(g);
            }
            foreach (var m in Markers.Snapshot())
            {
                if (m != null && m.IsVisible && !string.IsNullOrEmpty(m.ToolTipText) &&
                    (m.ToolTipMode == MarkerTooltipMode.Always || (m.ToolTipMode == MarkerTooltipMode.OnMouseOver && m.IsMouseOver)))
                    m.RenderToolTip(g);
            }
        }
    }

    [Serializable]
    public abstract class GMapMarker : IDisposable
    {
        PointLatLng position;

        protected GMapMarker(PointLatLng pos)
        {
            position = pos;
        }

        public GMapOverlay Overlay { get; internal set; }
        public PointLatLng Position
        {
            get { return position; }
            set
            {
                position = value;
                Overlay?.Control?.UpdateMarkerLocalPosition(this);
            }
        }
        /// <summary>Top-left pixel of the marker's area on the map (projected position plus Offset).</summary>
        public Point LocalPosition { get; set; }
        public Point Offset { get; set; }
        public Size Size { get; set; }
        public Rectangle LocalArea { get { return new Rectangle(LocalPosition, Size); } }
        public object Tag { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsHitTestVisible { get; set; } = true;
        public bool IsMouseOver { get; internal set; }
        public bool DisableRegionCheck { get; set; }
        public MarkerTooltipMode ToolTipMode { get; set; } = MarkerTooltipMode.OnMouseOver;
        public string ToolTipText { get; set; }

        public virtual void OnRender(Graphics g) { }

        /// <summary>
        /// The tooltip is drawn here as a fixed white box with grey border and navy text, offset to
        /// the right of the marker's centre and above its area; GMap.NET instead draws it through a
        /// GMapToolTip object held by the marker.
        /// </summary>
        internal void RenderToolTip(Graphics g)
        {
            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                SizeF s = g.MeasureString(ToolTipText, font);
                var rect = new RectangleF(LocalPosition.X + Size.Width / 2f + 10, LocalPosition.Y - s.Height - 6, s.Width + 8, s.Height + 6);
                g.FillRectangle(Brushes.White, rect);
                g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width, rect.Height);
                g.DrawString(ToolTipText, font, Brushes.Navy, rect.X + 4, rect.Y + 3);
            }
        }

        public virtual void Dispose() { }
    }

    public class GMapRoute : MapRoute, IDisposable
    {
        public GMapRoute(IEnumerable<PointLatLng> points, string name) : base(points, name) { }

        public GMapOverlay Overlay { get; internal set; }
        public Pen Stroke { get; set; } = new Pen(Color.FromArgb(144, Color.MidnightBlue), 5);
        public bool IsVisible { get; set; } = true;
        public List<Point> LocalPoints { get; } = new List<Point>();

        public virtual void OnRender(Graphics g)
        {
            Point[] pts = LocalPoints.ToArray();
            if (pts.Length > 1) g.DrawLines(Stroke, pts);
        }

        public virtual void Dispose() { }
    }

    public class GMapPolygon : MapRoute, IDisposable
    {
        public GMapPolygon(IEnumerable<PointLatLng> points, string name) : base(points, name) { }

        public GMapOverlay Overlay { get; internal set; }
        public Pen Stroke { get; set; } = new Pen(Color.FromArgb(155, Color.MidnightBlue), 5);
        public Brush Fill { get; set; } = new SolidBrush(Color.FromArgb(155, Color.AliceBlue));
        public bool IsVisible { get; set; } = true;
        public List<Point> LocalPoints { get; } = new List<Point>();

        public virtual void OnRender(Graphics g)
        {
            Point[] pts = LocalPoints.ToArray();
            if (pts.Length < 3) return;
            g.FillPolygon(Fill, pts);
            g.DrawPolygon(Stroke, pts);
        }

        public virtual void Dispose() { }
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    /// <summary>Pin marker; here a plain red pin.</summary>
    [Serializable]
    public class GMarkerGoogle : GMapMarker
    {
        public GMarkerGoogle(PointLatLng p) : base(p)
        {
            Size = new Size(12, 20);
            Offset = new Point(-6, -20);
        }

        public override void OnRender(Graphics g)
        {
            g.FillEllipse(Brushes.Red, LocalPosition.X, LocalPosition.Y, 12, 12);
            g.DrawLine(Pens.DarkRed, LocalPosition.X + 6, LocalPosition.Y + 12, LocalPosition.X + 6, LocalPosition.Y + 20);
        }
    }
}

namespace GMap.NET.WindowsForms.ToolTips { public static class NamespaceHolder { } }
