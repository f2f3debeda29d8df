/*
 * Parses enum names without regard to case or surrounding spaces, returning null instead of
 * throwing when nothing matches.
 */
using System;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
	public static class EnumUtils
	{
		public static T? Parse<T>(string input) where T : struct
		{
			if (!typeof(T).IsEnum)
			{
				throw new ArgumentException("Generic Type 'T' must be an Enum");
			}
			// Only names match, so a numeric string such as "3" gives null.
			if (!string.IsNullOrEmpty(input) && Enum.GetNames(typeof(T)).Any(e => e.Trim().ToUpperInvariant() == input.Trim().ToUpperInvariant()))
			{
				return (T)Enum.Parse(typeof(T), input, true);
			}
			return null;
		}
	}
}
