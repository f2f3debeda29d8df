using System.Drawing;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Four-colour map over short keys (a ColorMapExpandable&lt;short&gt; with four stops). The keys
    /// start evenly spread over 0..100 until ReScaleKeys sets them.
    /// </summary>
    public class ColorMapShort
    {
        private readonly ColorMapExpandable<short> map;

        public ColorMapShort(Color color1, Color color2, Color color3, Color color4)
        {
            map = new ColorMapExpandable<short>(new Color[] { color1, color2, color3, color4 }, (short)0, (short)100);
        }

        /// <summary>
        /// Sets the four keys; with 0, 89, 90, 100 the first two colours blend over 0..89, the
        /// middle pair changes between 89 and 90, and the last two blend over 90..100.
        /// </summary>
        public void ReScaleKeys(short key1, short key2, short key3, short key4)
        {
            map.ReScaleKeys(new short[] { key1, key2, key3, key4 });
        }

        /// <summary>
        /// Colour at a key: blended between the stops around it, the first colour below the first
        /// key and the last colour above the last.
        /// </summary>
        public Color GetColor(int key)
        {
            if (key < short.MinValue) key = short.MinValue;
            if (key > short.MaxValue) key = short.MaxValue;
            return map.GetColor((short)key);
        }
    }
}
