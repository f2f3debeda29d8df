/*
 * Describes one row of a comma-separated marker file for FileHelpers. The first line and blank
 * lines are skipped, Comments may be quoted across lines, and the last two columns may be missing.
 */
using FileHelpers;
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    [IgnoreFirst(1)]
    [IgnoreEmptyLines]
    [DelimitedRecord(",")]
    public sealed class CustomMarker
    {
        public double Latitude;
        public double Longitude;
        public string Ident;
        public string Bearing;
        public string BearingFanOut;
        public string AntHeight;
        [FieldQuoted('"', QuoteMode.OptionalForBoth, MultilineMode.AllowForBoth)]
        public string Comments;

        [FieldOptional()]
        public string RLOSState;

        [FieldOptional()]
        public string RLOSColor;
    }
}
