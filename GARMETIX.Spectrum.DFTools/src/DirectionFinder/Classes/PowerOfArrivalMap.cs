/*
 * Declares an internal class with only an empty constructor, so it holds no state and does
 * nothing.
 */
using GMap.NET.WindowsForms;

using System.Drawing.Drawing2D;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
    using GMap.NET;
    using System.Drawing.Imaging;

    class PowerOfArrivalMap
    {
        public PowerOfArrivalMap()
        {

        }
    }
}
