/*
 * Event arguments that carry a single integer site ID, set by the constructor.
 */
using System;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    public class DataRowSelectedEventArgs:EventArgs
    {
        public int SiteID;

        public DataRowSelectedEventArgs(int sid)
        {
            SiteID = sid;
        }
    }
}
