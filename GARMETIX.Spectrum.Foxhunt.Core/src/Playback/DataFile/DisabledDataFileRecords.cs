/*
 * Keeps per-kind lists of disabled record indices for a data file and stores them with
 * protobuf-net in a file with the data file's name and an ini extension. Loading falls back to
 * empty lists on any failure.
 */
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    /// <summary>
    /// The ProtoMember numbers are the stored field tags: DF 1, SA 2, RX 3, DMM 4. Changing them
    /// makes previously saved files read into the wrong lists or be ignored.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class DisabledDataFileRecords
    {
        [ProtoBuf.ProtoMember(1)]
        private int[] DF = new int[] { };
        [ProtoBuf.ProtoMember(3)]
        private int[] RX = new int[] { };
        [ProtoBuf.ProtoMember(4)]
        private int[] DMM = new int[] { };
        [ProtoBuf.ProtoMember(2)]
        private int[] SA = new int[] { };
        /// <summary>
        /// Getters return a fresh copy, so edits to the returned list are only kept after assigning
        /// it back through the setter.
        /// </summary>
        public List<int> DisabledDFIndices
        {
            get { return new List<int>(DF); }
            set { DF = value.ToArray(); }
        }
        public List<int> DisabledRXIndices
        {
            get { return new List<int>(RX); }
            set { RX = value.ToArray(); }
        }
        public List<int> DisabledDMMIndices
        {
            get { return new List<int>(DMM); }
            set { DMM = value.ToArray(); }
        }
        public List<int> DisabledSAIndices
        {
            get { return new List<int>(SA); }
            set { SA = value.ToArray(); }
        }
    }
    public static class DisabledDataFileRecordsEngine
    {
        /// <summary>
        /// A missing file or unreadable content yields a new object with empty lists instead of an
        /// exception.
        /// </summary>
        public static DisabledDataFileRecords LoadDisabledLists(string filename)
        {
            try
            {
                DisabledDataFileRecords ddfr;
                using (FileStream fs = File.OpenRead(Path.ChangeExtension(filename, "ini")))
                {
                    ddfr = ProtoBuf.Serializer.Deserialize<DisabledDataFileRecords>(fs);
                }
                return ddfr;
            }
            catch
            {
                return new DisabledDataFileRecords();
            }
        }
        /// <summary>
        /// Overwrites any existing file; errors here propagate to the caller.
        /// </summary>
        public static void SaveDisabledLists(DisabledDataFileRecords ddfr, string filename)
        {
            using (FileStream fs = File.Create(Path.ChangeExtension(filename, "ini")))
            {
                ProtoBuf.Serializer.Serialize(fs, ddfr);
            }
        }
    }
}
