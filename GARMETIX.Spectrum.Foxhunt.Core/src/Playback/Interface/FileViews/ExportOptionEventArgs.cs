/*
 * Event data carrying a filename, empty by default, and five flags named SA, DF, DMM, GPS and RX.
 */
using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.FileViews
{
    public class ExportOptionEventArgs : EventArgs
    {
        public string Filename = "";

        public bool SA;
        public bool DF;
        public bool DMM;

        public bool GPS;
        public bool RX;
    }
}
