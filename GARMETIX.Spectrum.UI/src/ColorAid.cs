using System.Drawing;

namespace GARMETIX.Spectrum.UI
{
    public static class ColorAid
    {
        /// <summary>
        /// Black for a light colour, white for a dark one, by perceived brightness
        /// (0.299 R + 0.587 G + 0.114 B against the midpoint 128). Yellow gives black, navy white.
        /// </summary>
        public static Color WBContrast(Color c)
        {
            double brightness = 0.299 * c.R + 0.587 * c.G + 0.114 * c.B;
            return brightness >= 128 ? Color.Black : Color.White;
        }
    }
}
