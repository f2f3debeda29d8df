/*
 * Formats a latitude or longitude given in decimal degrees as text, in one of three layouts picked
 * by the nested Format enum: plain decimal degrees, degrees-minutes-seconds, or degrees with
 * decimal minutes.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    public static class GeoCoordinate
    {
        /// <summary>
        /// Output follows the current culture's decimal separator. The sign is carried only by the
        /// degrees (also "-000" for values between -1 and 0), and minutes and seconds use the absolute fraction.
        /// </summary>
        public static string Convert(double DecimalDegrees, Format Format)
        {
            switch (Format)
            {
                case GeoCoordinate.Format.DDDddd:
                    {
                        // The custom format writes the minus sign itself, so -12.5 gives
                        // "-012.500000".
                        return DecimalDegrees.ToString("000.000000");
                    }
                case GeoCoordinate.Format.DDDMMSSsss:
                    {
                        int Minutes, Degrees;
                        // The sign is read from the original value because the int cast truncates
                        // toward zero, so -0.5 yields 0 degrees.
                        string sign = DecimalDegrees < 0 ? "-" : "";
                        Degrees = (int)(DecimalDegrees);
                        // For 12.5125: degrees 12, fraction 0.5125, minutes 30 (30.75 truncated),
                        // remainder 0.0125, which is 45 seconds, giving 012° 30' 45.00".
                        DecimalDegrees = Math.Abs(DecimalDegrees - Degrees);
                        Minutes = (int)(DecimalDegrees * 60);
                        DecimalDegrees -= Minutes / 60.0;
                        string retVal = sign + Math.Abs(Degrees).ToString("000") + "° " + Minutes.ToString("00") + "'";
                        return retVal + " " + (DecimalDegrees * 3600).ToString("00.00") + "\"";
                    }
                case GeoCoordinate.Format.DDDMMmmm:
                    {
                        int Degrees = (int)DecimalDegrees;
                        // Minutes keep their fraction, so 12.5125 gives 012° 30.7500'.
                        double Minutes = Math.Abs(DecimalDegrees - Degrees) * 60;
                        return (DecimalDegrees < 0 ? "-" : "") + Math.Abs(Degrees).ToString("000") + "° " + Minutes.ToString("00.0000") + "'";
                    }
                default:
                    {
                        // Reached only for a Format value cast from an integer outside the three
                        // members.
                        return "Format Error";
                    }
            }
        }

        public enum Format
        {
            DDDddd,
            DDDMMSSsss,
            DDDMMmmm
        }
    }
}
