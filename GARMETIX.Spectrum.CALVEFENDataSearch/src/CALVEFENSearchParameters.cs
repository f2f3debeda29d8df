/*
 * Holds the criteria for one search, set either around a point (Circle) or by city and state
 * (CityState). Each constructor fills the fields it doesn't use with neutral values, and the three
 * argument-taking ones turn an STC of "N/A" into an empty string.
 */
using GARMETIX.Spectrum.GeoLocationLib;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    public class CALVEFENSearchParameters
    {
        public string State;
        public string City;
        public GeoLocationType CircleCenter;
        public CALVEFENSearchTypes SearchType;
        public double[] Radii;
        public bool[] DataBaseFilter;
        public double[] FrequencyRange;
        public string STC;

        public bool[] BandFilter;
        public double[,] FrequencyBands;

        /// <summary>
        /// Defaults to a Circle search at (0, 0) with four radii of 20, all four database flags on
        /// and a 0.1 to 2000 frequency range; BandFilter and FrequencyBands stay null, so no band
        /// filtering applies.
        /// </summary>
        public CALVEFENSearchParameters()
        {
            BandFilter = null;
            CircleCenter = new GeoLocationLib.GeoLocationType(0, 0);
            State = "";
            City = "";
            DataBaseFilter = new bool[] { true, true, true, true };
            FrequencyBands = null;
            FrequencyRange = new double[] { 0.1, 2000 };
            Radii = new double[] { 20, 20, 20, 20 };
            SearchType = CALVEFENSearchTypes.Circle;
            STC = "";
        }

        public CALVEFENSearchParameters(GeoLocationType cc, double[] radii, bool[] filter, double[] freqRange, string stc)
        {
            this.State = "";
            this.City = "";
            this.CircleCenter = cc;
            this.SearchType = CALVEFENSearchTypes.Circle;
            this.Radii = radii;
            this.DataBaseFilter = filter;
            this.FrequencyRange = freqRange;
            this.STC = (stc == "N/A") ? "" : stc;
            this.BandFilter = null;
            this.FrequencyBands = null;
        }

        /// <summary>
        /// City and state drive this search, so CircleCenter just gets (0, 0).
        /// </summary>
        public CALVEFENSearchParameters(string state, string city, double[] radii, bool[] filter, double[] freqRange, string stc)
        {
            State = state;
            City = city;
            CircleCenter = new GeoLocationType(0, 0);
            SearchType = CALVEFENSearchTypes.CityState;
            Radii = radii;
            DataBaseFilter = filter;
            FrequencyRange = freqRange;
            STC = (stc == "N/A") ? "" : stc;
            this.BandFilter = null;
            this.FrequencyBands = null;
        }

        /// <summary>
        /// BandFilter and FrequencyBands replace the single range here; DataBaseFilter and
        /// FrequencyRange are never assigned, so they keep their default null.
        /// </summary>
        public CALVEFENSearchParameters(GeoLocationType cc, double[] radii, bool[] bandFilter, double[,] freqBands, string stc)
        {
            this.State = "";
            this.City = "";
            this.CircleCenter = cc;
            this.SearchType = CALVEFENSearchTypes.Circle;
            this.Radii = radii;
            this.STC = (stc == "N/A") ? "" : stc;
            this.BandFilter = bandFilter;
            this.FrequencyBands = freqBands;
        }
    }
}
