// Stand-in for GMap.NET (core types): coordinates, rectangles, pixel points, access mode and the
// Web-Mercator projection (256-pixel tiles; distances by haversine on R = 6378.137 km).
using System;
using System.Collections.Generic;

namespace GMap.NET
{
    [Serializable]
    public struct PointLatLng
    {
        public static readonly PointLatLng Empty = new PointLatLng();

        public PointLatLng(double lat, double lng) { Lat = lat; Lng = lng; }

        public double Lat { get; set; }
        public double Lng { get; set; }
        /// <summary>
        /// A point counts as empty here whenever it sits at 0, 0, even when that point was built
        /// with the constructor or set through Lat and Lng. In GMap.NET, a point is empty only
        /// until a coordinate is given, so new PointLatLng(0, 0) is not empty there.
        /// </summary>
        public bool IsEmpty { get { return Lat == 0 && Lng == 0; } }

        public static bool operator ==(PointLatLng a, PointLatLng b) { return a.Lat == b.Lat && a.Lng == b.Lng; }
        public static bool operator !=(PointLatLng a, PointLatLng b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is PointLatLng && this == (PointLatLng)obj; }
        public override int GetHashCode() { return Lat.GetHashCode() ^ Lng.GetHashCode(); }
        public override string ToString() { return string.Format("{{Lat={0}, Lng={1}}}", Lat, Lng); }
    }

    /// <summary>Area given by its top-left corner (Lat = north edge, Lng = west edge) and its size in degrees.</summary>
    [Serializable]
    public struct RectLatLng
    {
        public RectLatLng(double lat, double lng, double widthLng, double heightLat)
        {
            Lat = lat; Lng = lng; WidthLng = widthLng; HeightLat = heightLat;
        }

        public static RectLatLng FromLTRB(double leftLng, double topLat, double rightLng, double bottomLat)
        {
            return new RectLatLng(topLat, leftLng, rightLng - leftLng, topLat - bottomLat);
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
        public double WidthLng { get; set; }
        public double HeightLat { get; set; }
        public double Top { get { return Lat; } }
        public double Left { get { return Lng; } }
        public double Bottom { get { return Lat - HeightLat; } }
        public double Right { get { return Lng + WidthLng; } }
        public PointLatLng LocationTopLeft { get { return new PointLatLng(Top, Left); } }
        public PointLatLng LocationRightBottom { get { return new PointLatLng(Bottom, Right); } }

        public bool Contains(PointLatLng p)
        {
            return p.Lng >= Left && p.Lng < Right && p.Lat <= Top && p.Lat > Bottom;
        }
    }

    [Serializable]
    public struct GPoint
    {
        public GPoint(long x, long y) { X = x; Y = y; }
        public long X { get; set; }
        public long Y { get; set; }
        public void Offset(long dx, long dy) { X += dx; Y += dy; }
        public override string ToString() { return string.Format("{{X={0}, Y={1}}}", X, Y); }
    }

    public enum AccessMode { ServerOnly, ServerAndCache, CacheOnly }

    /// <summary>Tile manager. The stand-in fetches and caches no tiles; only the access mode is kept.</summary>
    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();
        public AccessMode Mode { get; set; } = AccessMode.ServerAndCache;

        /// <summary>No tile source here: always null, with the reason in <paramref name="result"/>.</summary>
        public object GetImageFrom(MapProviders.GMapProvider provider, GPoint pos, int zoom, out Exception result)
        {
            result = new NotSupportedException("map tiles are not fetched by the GMap.NET stand-in");
            return null;
        }
    }

    /// <summary>A named list of points (base of routes and polygons).</summary>
    public class MapRoute
    {
        public MapRoute(IEnumerable<PointLatLng> points, string name)
        {
            Points = new List<PointLatLng>(points);
            Name = name;
        }

        public List<PointLatLng> Points { get; private set; }
        public string Name { get; set; }
        public object Tag { get; set; }

        /// <summary>Length along the points in km.</summary>
        public double Distance
        {
            get
            {
                double d = 0;
                for (int i = 1; i < Points.Count; i++)
                    d += MercatorProjection.Instance.GetDistance(Points[i - 1], Points[i]);
                return d;
            }
        }
    }

    public abstract class PureProjection
    {
        public abstract GPoint FromLatLngToPixel(double lat, double lng, int zoom);
        public abstract PointLatLng FromPixelToLatLng(long x, long y, int zoom);
        public abstract double GetGroundResolution(int zoom, double latitude);
        public abstract double GetDistance(PointLatLng p1, PointLatLng p2);

        public GPoint FromLatLngToPixel(PointLatLng p, int zoom) { return FromLatLngToPixel(p.Lat, p.Lng, zoom); }
        public PointLatLng FromPixelToLatLng(GPoint p, int zoom) { return FromPixelToLatLng(p.X, p.Y, zoom); }
        public virtual int TileSize { get { return 256; } }

        /// <summary>Tiles (x, y indices) covering an area at a zoom, widened by padding tiles.</summary>
        public List<GPoint> GetAreaTileList(RectLatLng rect, int zoom, int padding)
        {
            var list = new List<GPoint>();
            GPoint tl = FromLatLngToPixel(rect.LocationTopLeft, zoom), br = FromLatLngToPixel(rect.LocationRightBottom, zoom);
            long max = (1L << zoom) - 1;
            for (long x = Math.Max(0, tl.X / TileSize - padding); x <= Math.Min(max, br.X / TileSize + padding); x++)
                for (long y = Math.Max(0, tl.Y / TileSize - padding); y <= Math.Min(max, br.Y / TileSize + padding); y++)
                    list.Add(new GPoint(x, y));
            return list;
        }
    }

    /// <summary>Spherical (Web) Mercator on 256-pixel tiles.</summary>
    public class MercatorProjection : PureProjection
    {
        public static readonly MercatorProjection Instance = new MercatorProjection();
        const double MinLat = -85.05112878, MaxLat = 85.05112878;
        /// <summary>Equatorial radius in km.</summary>
        const double EarthRadiusKm = 6378.137;

        static double Clip(double v, double min, double max) { return Math.Min(Math.Max(v, min), max); }

        long MapSize(int zoom) { return (long)TileSize << zoom; }

        public override GPoint FromLatLngToPixel(double lat, double lng, int zoom)
        {
            lat = Clip(lat, MinLat, MaxLat);
            lng = Clip(lng, -180, 180);
            double x = (lng + 180) / 360;
            double sinLat = Math.Sin(lat * Math.PI / 180);
            double y = 0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI);
            long size = MapSize(zoom);
            return new GPoint((long)Clip(x * size + 0.5, 0, size - 1), (long)Clip(y * size + 0.5, 0, size - 1));
        }

        public override PointLatLng FromPixelToLatLng(long px, long py, int zoom)
        {
            double size = MapSize(zoom);
            double x = Clip(px, 0, size - 1) / size - 0.5;
            double y = 0.5 - Clip(py, 0, size - 1) / size;
            return new PointLatLng(90 - 360 * Math.Atan(Math.Exp(-y * 2 * Math.PI)) / Math.PI, 360 * x);
        }

        /// <summary>Metres per pixel at a latitude.</summary>
        public override double GetGroundResolution(int zoom, double latitude)
        {
            return Math.Cos(latitude * Math.PI / 180) * 2 * Math.PI * EarthRadiusKm * 1000 / MapSize(zoom);
        }

        /// <summary>Great-circle distance in km.</summary>
        public override double GetDistance(PointLatLng p1, PointLatLng p2)
        {
            double lat1 = p1.Lat * Math.PI / 180, lat2 = p2.Lat * Math.PI / 180;
            double dLat = lat2 - lat1, dLng = (p2.Lng - p1.Lng) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }
    }

    // The code imports these namespaces without using a type from them; a namespace exists in an
    // assembly only through a type, hence one empty holder each.
    namespace Internals { public static class NamespaceHolder { } }
    namespace ObjectModel { public static class NamespaceHolder { } }
}

namespace GMap.NET.MapProviders
{
    /// <summary>A tile source. Here only its name and projection: tiles are not fetched.</summary>
    public class GMapProvider
    {
        internal GMapProvider(string name) { Name = name; }
        public string Name { get; private set; }
        public PureProjection Projection { get { return MercatorProjection.Instance; } }
        public override string ToString() { return Name; }
    }

    public static class GMapProviders
    {
        public static readonly GMapProvider EmptyProvider = new GMapProvider("None");
        public static readonly GMapProvider BingMap = new GMapProvider("BingMap");
        public static readonly GMapProvider BingHybridMap = new GMapProvider("BingHybridMap");
    }
}
