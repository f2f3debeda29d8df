using System.Drawing;
using System.Drawing.Imaging;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Four-colour map over ulong keys for heat maps drawn as grey masks: white (grey 255) is no
    /// heat and each step darker is one more unit of heat. ReScaleKeys spreads the four colours
    /// over the top part of the heat found; GetImagingColorMap turns that into a remap table for
    /// ImageAttributes.SetRemapTable.
    /// </summary>
    public class ColorMapULong
    {
        /// <summary>
        /// Colour given to grey levels that are not coloured (no heat, or heat below the
        /// threshold); the heat map makes exactly this colour transparent.
        /// </summary>
        public static readonly Color NotShown = Color.FromArgb(200, 0, 0, 0);

        // Kept as long: ColorMapExpandable's dynamic arithmetic cannot divide a ulong by an int.
        private readonly ColorMapExpandable<long> map;
        private ulong threshold;

        public ColorMapULong(Color min, Color midMin, Color midMax, Color max)
        {
            map = new ColorMapExpandable<long>(new Color[] { min, midMin, midMax, max }, 0L, 255L);
        }

        /// <summary>
        /// Spreads the keys evenly from maxKey × percentage up to maxKey, so only the top
        /// (1 - percentage) of the heat found is coloured: maxKey 200 and 0.5 give keys
        /// 100, 133, 166, 200. Percentage 0 colours every level with heat.
        /// </summary>
        public void ReScaleKeys(ulong maxKey, double percentage)
        {
            threshold = (ulong)(maxKey * percentage);
            map.ReScaleKeys((long)threshold, (long)maxKey);
        }

        /// <summary>
        /// Remap table for the grey levels 0..count-1 (opaque greys): level g has heat
        /// count - 1 - g. Levels with no heat or with heat below the lowest key map to NotShown,
        /// the others to their colour.
        /// </summary>
        public ColorMap[] GetImagingColorMap(int count)
        {
            ColorMap[] table = new ColorMap[count];
            for (int grey = 0; grey < count; grey++)
            {
                ulong heat = (ulong)(count - 1 - grey);
                table[grey] = new ColorMap
                {
                    OldColor = Color.FromArgb(255, grey, grey, grey),
                    NewColor = (heat == 0 || heat < threshold) ? NotShown : map.GetColor((long)heat)
                };
            }
            return table;
        }
    }
}
