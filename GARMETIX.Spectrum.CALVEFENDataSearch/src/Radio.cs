/*
 * Plain holder for one radio record; every value is kept as a string, even distance, bearing,
 * latitude and longitude.
 */
using GARMETIX.Spectrum.GeoLocationLib;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    public class Radio
    {
        public string Source { get; set; }
        public string Distance { get; set; }
        public string Bearing { get; set; }
        public string Class { get; set; }
        public string Ident { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string License { get; set; }
        public string City { get; set; }
        public string State { get; set; }

        /// <summary>
        /// Sets nothing, so each property starts null.
        /// </summary>
        public Radio()
        {
        }
    }
}
