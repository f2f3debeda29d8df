/*
 * Static counters give one shared progress state for the whole process. StartTimer sets the start
 * time that EstimatedCompletionTime measures from, so call it first. Reset zeroes the counts but
 * leaves the start time unchanged.
 */
using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
    internal class ProgressObject
    {
        public static int OverallCompleted;
        public static int OverallProgress;

        public static int TotalRecords;
        private static DateTime startTime;

        public static TimeSpan EstimatedCompletionTime
        {
            get
            {
                OverallProgress = TotalRecords == 0 ? 0 : Convert.ToInt32(OverallCompleted * 100 / TotalRecords);
                // Reading this also rewrites OverallProgress. It uses integer percent math: 30 of
                // 120 done gives 25, and 10 s elapsed gives 10 × 75 / 25 = 30 s remaining. At 0%
                // it returns a zero span.
                return OverallProgress == 0
                    ? new TimeSpan(0)
                    : new TimeSpan ((DateTime.Now - startTime).Ticks * (100 - OverallProgress) / OverallProgress);

            }
        }

        public static void Reset()
        {
            TotalRecords = 
                OverallCompleted = 
                    OverallProgress = 0;
        }

        public static void StartTimer()
        {
            startTime = DateTime.Now;
        }
    }
}
