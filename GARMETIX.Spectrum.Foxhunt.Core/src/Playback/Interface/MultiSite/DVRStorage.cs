using System;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    /// <summary>
    /// Rolling (DVR) recordings: they have no set length and keep only the newest Capacity of
    /// data, older chunks being erased as new ones are written.
    /// </summary>
    public static class DVRStorage
    {
        /// <summary>
        /// The Duration a RecordingInformation carries to mark DVR mode: a recording with no set
        /// length.
        /// </summary>
        public static readonly TimeSpan InDVRMode = TimeSpan.Zero;

        /// <summary>
        /// How far back a DVR recording keeps data.
        /// </summary>
        public static TimeSpan Capacity { get; set; } = TimeSpan.FromDays(7);

        /// <summary>
        /// The oldest time still held: the recording's own start, or Capacity before now once
        /// the recording has run longer than that.
        /// </summary>
        public static DateTime StartTime(DateTime recordingStart)
        {
            DateTime oldestKept = DateTime.Now - Capacity;
            return recordingStart > oldestKept ? recordingStart : oldestKept;
        }
    }
}
