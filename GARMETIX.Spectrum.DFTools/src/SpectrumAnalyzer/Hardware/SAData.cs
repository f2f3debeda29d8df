/*
 * Holds one analyzer trace and its settings. The numbered members are serialized with
 * protobuf-net. ToString writes the fields as a comma-separated list with quoted text and a
 * pipe-separated trace. The DataRow constructor reads the same fields back, using FromString for
 * the trace and BoolFromString for PreAmp.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using ProtoBuf;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    [ProtoContract]
    public class SAData
    {
        /// <summary>
        /// Not a ProtoMember, so it is not serialized. Only the DataRow constructor sets it.
        /// </summary>
        public Int32 Index;
        #region Properties

        [ProtoMember(1)]
        public DateTime AddedTime;
        [ProtoMember(2)]
        public double CenterFreq;
        [ProtoMember(3)]
        public double StartFreq;
        [ProtoMember(4)]
        public double StopFreq;
        [ProtoMember(5)]
        public double RBW;
        [ProtoMember(6)]
        public Int32 RefLevel;
        [ProtoMember(7)]
        public String Units = String.Empty;
        [ProtoMember(8)]
        public Int32 NumberOfRecords;
        [ProtoMember(9)]
        public double Span;
        [ProtoMember(10)]
        public Int32 Attenuation;
        [ProtoMember(11)]
        public bool PreAmp;
        [ProtoMember(12)]
        public String DetectionMode = String.Empty;
        [ProtoMember(13)]
        public Int32 TraceNumber;
        [ProtoMember(14)]
        public String TraceType = String.Empty;
        [ProtoMember(15)]
        public double[] Trace;

        #endregion

        #region Constructors

        // Protobuf constructor defaults
        public SAData()
        {
            // Sets a one-element trace, so Trace is not null after default construction.
            AddedTime = DateTime.Now;
            Trace = new double[] { 0.000 };
        }

        public SAData(DataRow row, Int32 index)
        {
            PopulateFromDataRow(row);
            Index = index;
        }

        #endregion

        #region Public Methods

        public void UpdateTime()
        {
            this.AddedTime = DateTime.Now;
        }

        /// <summary>
        /// Each point is written with two decimals and followed by '|', so the text ends in '|'.
        /// For example, {1.5, -2} gives "1.50|-2.00|". StartFreq and StopFreq are not included.
        /// </summary>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (double d in this.Trace)
            {
                sb.Append(d.ToString("0.00") + "|");
            }

            return ("'" + this.AddedTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "', "
                + this.CenterFreq.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", "
                + this.RBW.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", "
                + this.RefLevel + ", "
                + "'" + this.Units + "', "
                + this.NumberOfRecords + ", "
                + this.Span.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", "
                + this.Attenuation + ", "
                + "'" + this.PreAmp + "', "
                + "'" + this.DetectionMode + "', "
                + this.TraceNumber + ", "
                + "'" + this.TraceType + "', "
                + "'" + sb.ToString() + "'");
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Only the exact text "True", as bool.ToString writes it, maps to true. Anything else,
        /// including "true", gives false.
        /// </summary>
        public bool BoolFromString(string b)
        {
            if (b == "True")
            {
                return true;
            }

            return false;
        }

        public double[] FromString(String traceString)
        {
            string[] d = traceString.Split(new Char[] { '|' });
            int count = d.Length - 1;
            double[] ret = new double[count];
            for (int i = 0; i < count; i++)
            {
                ret[i] = Convert.ToDouble(d[i]);
            }

            return ret;
        }

        private void PopulateFromDataRow(DataRow row)
        {
            // Some column names differ from the field names, such as DateAdded and NumberRecords.
            // Each cast throws InvalidCastException if the column holds DBNull or another type.
            this.AddedTime = (DateTime)row["DateAdded"];
            this.CenterFreq = (double)row["CenterFreq"];
            this.RBW = (double)row["RBW"];
            this.RefLevel = (Int32)row["RefLevel"];
            this.Units = (String)row["Units"];
            this.NumberOfRecords = (Int32)row["NumberRecords"];
            this.Span = (double)row["Span"];
            this.Attenuation = (Int32)row["Attenuation"];
            this.PreAmp = BoolFromString((String)row["PreAmp"]);
            this.DetectionMode = (String)row["DetectionMode"];
            this.TraceNumber = (Int32)row["TraceNumber"];
            this.TraceType = (String)row["TraceType"];
            this.Trace = FromString((String)row["Trace"]);
        }

        #endregion
    }

}
