/*
 * Static counters track a long job's progress and estimate the time left from elapsed time. Set
 * TotalRecords, call StartTimer, then raise OverallCompleted before reading the estimate.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Forms
{
    internal class ProgressObject
    {
        #region Fields 
        public static ulong OverallCompleted;
        public static int OverallProgress;
        public static ulong TotalRecords;
        private static DateTime startTime;
        #endregion

        #region Properties
        public static TimeSpan EstimatedCompletionTime
        {
            get
            {
                // Reading the estimate also rewrites OverallProgress as a truncated whole percent,
                // so TotalRecords must be nonzero by then.
                ProgressObject.OverallProgress = Convert.ToInt32((ProgressObject.OverallCompleted * 100) / ProgressObject.TotalRecords);
                if (ProgressObject.OverallProgress != 0)
                {
                    // Scales elapsed time by remaining over done percent: 10 s elapsed at 25%
                    // gives 10 × 75 / 25 = 30 s.
                    return new TimeSpan(((DateTime.Now - startTime).Ticks * (100 - ProgressObject.OverallProgress) / ProgressObject.OverallProgress));
                }
                else
                {
                    return new TimeSpan(0);
                }
            }
        }
        #endregion

        #region MethodDecls
        /// <summary>
        /// Leaves startTime as it was, so StartTimer must be called again for a fresh run.
        /// </summary>
        public static void Reset()
        {
            TotalRecords = 0;
            OverallCompleted = 0;
            OverallProgress = 0;
        }

        public static void StartTimer()
        {
            startTime = DateTime.Now;
        }
        #endregion
    }
}
