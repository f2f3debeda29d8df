/*
 * Strips trailing ".0" groups from version strings by removing one suffix repeatedly until the
 * string no longer ends with it.
 */
using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
    public static class CleanVersion
    {
        public static string MakeClean(this string input)
        {
            return input.TrimEnd(".0");
        }

        public static string TrimEnd(this string input, string suffixToRemove)
        {
            while(input != null && suffixToRemove != null && input.EndsWith(suffixToRemove))
            {
                input = input.Substring(0, input.Length - suffixToRemove.Length);
            }
            return input;
        }
    }
}
