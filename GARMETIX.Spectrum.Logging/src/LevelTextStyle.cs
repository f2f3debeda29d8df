/*
 * Pairs a log4net level with the background and text colours used to draw it.
 */
using System.Drawing;
using log4net.Core;

namespace GARMETIX.Spectrum.Logging
{
    public class LevelTextStyle : log4net.Util.LevelMappingEntry
    {
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }
    }
}
