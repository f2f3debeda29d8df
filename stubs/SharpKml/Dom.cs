// Stand-in for SharpKml (Base and Dom): the KML elements the map reads and writes (documents,
// folders, placemarks with points and line strings, styles and style maps), each turned to and
// from its KML 2.2 XML element.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SharpKml.Base
{
    public class Vector
    {
        public Vector() { }
        public Vector(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
    }

    /// <summary>KML colour, written aabbggrr.</summary>
    public struct Color32
    {
        public Color32(int argb) { Argb = argb; }
        public int Argb { get; private set; }

        public static Color32 Parse(string kml)
        {
            uint v = uint.Parse(kml.Trim().TrimStart('#'), NumberStyles.HexNumber);
            uint a = v >> 24, b = (v >> 16) & 0xFF, g = (v >> 8) & 0xFF, r = v & 0xFF;
            return new Color32((int)((a << 24) | (r << 16) | (g << 8) | b));
        }

        public override string ToString()
        {
            uint v = (uint)Argb;
            return ((v & 0xFF000000) | ((v & 0xFF) << 16) | (v & 0xFF00) | ((v >> 16) & 0xFF)).ToString("x8");
        }
    }
}

namespace SharpKml.Dom
{
    using SharpKml.Base;

    public enum StyleState { Normal, Highlight }

    public abstract class Element
    {
        internal static readonly XNamespace Ns = "http://www.opengis.net/kml/2.2";
        public Element Parent { get; internal set; }
        public string Id { get; set; }
        public virtual IEnumerable<Element> Children { get { return Enumerable.Empty<Element>(); } }

        internal abstract XElement ToXml();

        internal XElement Xml(string name, params object[] content)
        {
            var e = new XElement(Ns + name, content);
            if (Id != null) e.SetAttributeValue("id", Id);
            return e;
        }

        internal static Element FromXml(XElement x)
        {
            Element e;
            switch (x.Name.LocalName)
            {
                case "kml": e = new Kml { Feature = x.Elements().Select(FromXml).OfType<Feature>().FirstOrDefault() }; break;
                case "Document": e = new Document(); break;
                case "Folder": e = new Folder(); break;
                case "Placemark": e = new Placemark { Geometry = x.Elements().Select(FromXml).OfType<Geometry>().FirstOrDefault() }; break;
                case "Point": e = new Point { Coordinate = Coordinates(x).FirstOrDefault() }; break;
                case "LineString":
                    var ls = new LineString { Coordinates = new CoordinateCollection() };
                    foreach (var v in Coordinates(x)) ls.Coordinates.Add(v);
                    e = ls;
                    break;
                // Only the LineStyle colour is read, and only that is written back. SharpKml's
                // Style also holds icon, label and polygon styles and the line width, which this
                // stub drops.
                case "Style":
                    var line = x.Element(Ns + "LineStyle");
                    var color = line == null ? null : line.Element(Ns + "color");
                    e = new Style { Line = line == null ? null : new LineStyle { Color = color == null ? (Color32?)null : Color32.Parse(color.Value) } };
                    break;
                case "StyleMap":
                    var map = new StyleMapCollection();
                    foreach (var p in x.Elements(Ns + "Pair"))
                        map.Add(new Pair { State = (string)p.Element(Ns + "key") == "highlight" ? StyleState.Highlight : StyleState.Normal, StyleUrl = (string)p.Element(Ns + "styleUrl") });
                    e = map;
                    break;
                // Any other element, such as Polygon, description or ExtendedData, comes back as
                // null and is left out of its parent. SharpKml keeps such elements.
                default: return null;
            }
            e.Id = (string)x.Attribute("id");
            var f = e as Feature;
            if (f != null)
            {
                f.Name = (string)x.Element(Ns + "name");
                f.StyleUrl = (string)x.Element(Ns + "styleUrl");
                foreach (var s in x.Elements().Select(FromXml).OfType<StyleSelector>()) f.AddStyle(s);
                var c = f as Container;
                if (c != null) foreach (var child in x.Elements().Select(FromXml).OfType<Feature>()) c.AddFeature(child);
            }
            foreach (var child in e.Children) child.Parent = e;
            return e;
        }

        static IEnumerable<Vector> Coordinates(XElement x)
        {
            var text = (string)x.Element(Ns + "coordinates") ?? "";
            foreach (var tuple in text.Split(new[] { ' ', '\n', '\r', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var p = tuple.Split(',');
                var v = new Vector(double.Parse(p[1], CultureInfo.InvariantCulture), double.Parse(p[0], CultureInfo.InvariantCulture));
                if (p.Length > 2) v.Altitude = double.Parse(p[2], CultureInfo.InvariantCulture);
                yield return v;
            }
        }

        internal static string Text(IEnumerable<Vector> vs)
        {
            return string.Join(" ", vs.Select(v => string.Format(CultureInfo.InvariantCulture, "{0},{1}{2}", v.Longitude, v.Latitude,
                v.Altitude.HasValue ? "," + v.Altitude.Value.ToString(CultureInfo.InvariantCulture) : "")));
        }
    }

    public class Kml : Element
    {
        public Feature Feature { get; set; }
        public override IEnumerable<Element> Children { get { return Feature == null ? base.Children : new Element[] { Feature }; } }
        internal override XElement ToXml() { return Xml("kml", Feature == null ? null : Feature.ToXml()); }
    }

    public abstract class StyleSelector : Element { }

    public class LineStyle
    {
        public Color32? Color { get; set; }
    }

    public class Style : StyleSelector
    {
        public LineStyle Line { get; set; }

        internal override XElement ToXml()
        {
            return Xml("Style", Line == null ? null : new XElement(Ns + "LineStyle", Line.Color == null ? null : new XElement(Ns + "color", Line.Color.Value.ToString())));
        }
    }

    public class Pair
    {
        public StyleState State { get; set; }
        public string StyleUrl { get; set; }
    }

    public class StyleMapCollection : StyleSelector
    {
        readonly List<Pair> pairs = new List<Pair>();
        public IEnumerable<Pair> Pairs { get { return pairs; } }
        public void Add(Pair p) { pairs.Add(p); }

        internal override XElement ToXml()
        {
            return Xml("StyleMap", pairs.Select(p => new XElement(Ns + "Pair",
                new XElement(Ns + "key", p.State == StyleState.Highlight ? "highlight" : "normal"), new XElement(Ns + "styleUrl", p.StyleUrl))));
        }
    }

    public abstract class Feature : Element
    {
        readonly List<StyleSelector> styles = new List<StyleSelector>();
        public string Name { get; set; }
        public string StyleUrl { get; set; }
        public IEnumerable<StyleSelector> Styles { get { return styles; } }
        public override IEnumerable<Element> Children { get { return styles; } }

        public void AddStyle(StyleSelector s) { s.Parent = this; styles.Add(s); }

        internal object[] FeatureXml()
        {
            return new object[] { Name == null ? null : new XElement(Ns + "name", Name), StyleUrl == null ? null : new XElement(Ns + "styleUrl", StyleUrl), styles.Select(s => s.ToXml()) };
        }
    }

    public abstract class Container : Feature
    {
        readonly List<Feature> features = new List<Feature>();
        public override IEnumerable<Element> Children { get { return base.Children.Concat(features); } }

        public void AddFeature(Feature f) { f.Parent = this; features.Add(f); }

        internal object[] ContainerXml() { return new object[] { FeatureXml(), features.Select(f => f.ToXml()) }; }
    }

    public class Document : Container
    {
        internal override XElement ToXml() { return Xml("Document", ContainerXml()); }
    }

    public class Folder : Container
    {
        internal override XElement ToXml() { return Xml("Folder", ContainerXml()); }
    }

    public class Placemark : Feature
    {
        public Geometry Geometry { get; set; }
        public override IEnumerable<Element> Children { get { return Geometry == null ? base.Children : base.Children.Concat(new[] { Geometry }); } }
        internal override XElement ToXml() { return Xml("Placemark", FeatureXml(), Geometry == null ? null : Geometry.ToXml()); }
    }

    public abstract class Geometry : Element { }

    public class Point : Geometry
    {
        public Vector Coordinate { get; set; }
        internal override XElement ToXml() { return Xml("Point", new XElement(Ns + "coordinates", Text(new[] { Coordinate }))); }
    }

    public class CoordinateCollection : List<Vector> { }

    public class LineString : Geometry
    {
        public CoordinateCollection Coordinates { get; set; }
        internal override XElement ToXml() { return Xml("LineString", new XElement(Ns + "coordinates", Text(Coordinates ?? new CoordinateCollection()))); }
    }
}
