/*
 * Bundles a list of DF records with a jump flag and a start/end index pair.
 */
using System.Collections.Generic;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone
{
    internal class WorkerArgs
    {
        public WorkerArgs()
        {
        }

        public bool JumpTo;
        /// <summary>
        /// Both indices start at -1 until assigned.
        /// </summary>
        public int JumpToEndIndex = -1;
        public int JumpToStartIndex = -1;
        public List<DFData> Records;
    }
}
