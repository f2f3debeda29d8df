using System;
using System.Management;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;

namespace GARMETIX.Spectrum.DFTools.DMM.Classes
{
    public static class DMMCalculations
    {
        /// <summary>
        /// Sorts the caller's array in place, and only the first n entries count, so n must not
        /// exceed a.Length. For n = 4 it averages a[1] and a[2].
        /// </summary>
        public static double FindMedian(double[] a, int n)
        {
            //First we sort the array
            Array.Sort(a, 0, n);

            //check for odd case
            if (n % 2 != 0)
                return a[n / 2];

            return (a[(n - 1) / 2] + a[n / 2]) / 2.0;
        }    
    }
}
