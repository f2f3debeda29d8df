using System;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools.Classes
{
    /// <summary>
    /// Formats numbers with an SI prefix for "{0:S}": 0.0123 gives "12.3 m" and 4700 gives "4.7 k",
    /// so a unit written straight after the placeholder reads "12.3 mV". Other formats are passed
    /// on unchanged.
    /// </summary>
    public class SIFormatter : IFormatProvider, ICustomFormatter
    {
        private static readonly string[] Prefixes = { "p", "n", "µ", "m", "", "k", "M", "G", "T" };

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (format == "S" && arg is IConvertible && !(arg is string))
            {
                double value = Convert.ToDouble(arg, CultureInfo.CurrentCulture);
                int group = 0;

                if (value != 0 && !double.IsNaN(value) && !double.IsInfinity(value))
                {
                    // Thousands groups, limited to the prefixes from pico to tera.
                    group = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
                    group = Math.Max(-4, Math.Min(4, group));
                }

                return (value / Math.Pow(1000, group)).ToString("0.###", CultureInfo.CurrentCulture) + " " + Prefixes[group + 4];
            }

            if (arg is IFormattable formattable)
                return formattable.ToString(format, CultureInfo.CurrentCulture);

            return arg == null ? string.Empty : arg.ToString();
        }
    }
}
