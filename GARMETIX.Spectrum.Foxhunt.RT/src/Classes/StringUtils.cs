using System;
using System.Drawing.Design;
using GARMETIX.Spectrum.DFTools;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.RT.Views;
using System.Text.RegularExpressions;
using System.Globalization;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  public static class StringUtils
  {
    /// <summary>
    /// Extracts a double from a string
    /// 
    /// Adapted from http://stackoverflow.com/questions/1384292/how-to-get-initial-number-from-string
    /// </summary>
    /// <param name="str">string to convert</param>
    /// <returns>the extracted double, 0 on failure</returns>
    public static double ExtractDoubleFromString(string str)
    {
      // Skips the shortest non-digit prefix and takes the first number, with a minus sign directly
      // before it. For example, "Span -12.5 MHz" gives -12.5 and ".5" gives 0.5.
      Regex regEx = new Regex(@"^\D*?((-?(\d+(\.\d+)?))|(-?\.\d+)).*");
      Match match = regEx.Match(str);

      if (match.Success == false)
        return 0;

      return Convert.ToDouble(match.Groups[1].Value);
    }

    /// <summary>
    /// Extracts an int from a string
    /// 
    /// Adapted from http://stackoverflow.com/questions/1384292/how-to-get-initial-number-from-string
    /// </summary>
    /// <param name="str">string to convert</param>
    /// <returns>the extracted int, 0 on failure</returns>
    public static int ExtractIntFromString(string str)
    {
      Regex regEx = new Regex(@"^\D*?((-?(\d+(\.\d+)?))|(-?\.\d+)).*");
      Match match = regEx.Match(str);

      if (match.Success == false)
        return 0;

      // A fractional match such as "2.5" is truncated towards zero.
      return Convert.ToInt32(Math.Truncate(Convert.ToDouble(match.Groups[1].Value, CultureInfo.InvariantCulture)));
    }
  }
}
