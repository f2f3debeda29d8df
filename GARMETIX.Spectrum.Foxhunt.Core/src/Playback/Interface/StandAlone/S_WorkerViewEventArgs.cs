/*
 * A data holder pairing one latitude, longitude and heading with a DF reading. Every property
 * stays settable after construction.
 */
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
    public class S_WorkerViewEventArgs
    {
        /// <summary>
        /// Parameters map one-to-one onto properties; Data is stored as DataDF.
        /// </summary>
        public S_WorkerViewEventArgs(double Latitude, double Longitude, double Heading, DFData Data)
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
            this.Heading = Heading;
            DataDF = Data;
        }

        public DFData DataDF { get; set; }
        public double Heading { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
