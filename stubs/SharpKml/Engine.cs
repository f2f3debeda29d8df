// Stand-in for SharpKml.Engine: KML files (load/save as XML), KMZ archives (zip holding a .kml),
// walking all elements, and resolving a feature's style through its styleUrl and style maps.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public class KmlFile
    {
        public Element Root { get; private set; }

        /// <summary>
        /// The duplicates argument is ignored and Id values are not checked. SharpKml's Create
        /// throws on a repeated Id when duplicates is false.
        /// </summary>
        public static KmlFile Create(Element root, bool duplicates)
        {
            return new KmlFile { Root = root };
        }

        public static KmlFile Load(Stream input)
        {
            var x = XDocument.Load(input);
            return new KmlFile { Root = Element.FromXml(x.Root) };
        }

        public void Save(Stream output)
        {
            new XDocument(new XDeclaration("1.0", "utf-8", null), Root.ToXml()).Save(output);
        }

        internal StyleSelector FindStyle(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            string id = url.Substring(url.IndexOf('#') + 1);
            return Root.Flatten().OfType<StyleSelector>().FirstOrDefault(s => s.Id == id);
        }
    }

    public class KmzFile
    {
        byte[] kml;

        public static KmzFile Open(Stream input)
        {
            using (var zip = new ZipArchive(input, ZipArchiveMode.Read))
            {
                var entry = zip.Entries.FirstOrDefault(e => e.FullName.Equals("doc.kml", StringComparison.OrdinalIgnoreCase))
                    ?? zip.Entries.FirstOrDefault(e => e.FullName.EndsWith(".kml", StringComparison.OrdinalIgnoreCase));
                var file = new KmzFile();
                if (entry != null)
                    using (var s = entry.Open())
                    using (var m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        file.kml = m.ToArray();
                    }
                return file;
            }
        }

        public KmlFile GetDefaultKmlFile()
        {
            return kml == null ? null : KmlFile.Load(new MemoryStream(kml));
        }
    }

    public static class ElementExtensions
    {
        /// <summary>The element and all elements below it, depth first.</summary>
        public static IEnumerable<Element> Flatten(this Element element)
        {
            yield return element;
            foreach (var child in element.Children)
                foreach (var e in child.Flatten())
                    yield return e;
        }
    }

    public static class StyleResolver
    {
        /// <summary>The style in force for the feature: the one its styleUrl names (through a style map for the state), overridden by its own styles.</summary>
        public static Style CreateResolvedStyle(Feature feature, KmlFile file, StyleState state)
        {
            var result = new Style();
            Merge(result, file.FindStyle(feature.StyleUrl), file, state, 0);
            foreach (var s in feature.Styles) Merge(result, s, file, state, 0);
            return result;
        }

        static void Merge(Style result, StyleSelector selector, KmlFile file, StyleState state, int depth)
        {
            if (selector == null || depth > 8) return;
            var style = selector as Style;
            if (style != null)
            {
                // Only the line style is carried over, replacing any earlier one whole. SharpKml's
                // resolver also merges the icon, label, polygon and other sub-styles.
                if (style.Line != null) result.Line = style.Line;
                return;
            }
            var map = selector as StyleMapCollection;
            foreach (var p in map.Pairs.Where(p => p.State == state))
                Merge(result, file.FindStyle(p.StyleUrl), file, state, depth + 1);
        }
    }
}
