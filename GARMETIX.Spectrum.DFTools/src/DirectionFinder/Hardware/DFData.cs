/*
 * Holds one DF measurement with its timestamp and receiver settings. Protobuf-net serializes it
 * under the member numbers shown, and it is stored in the DF table whose columns DFHardware.Format
 * defines. BearingQualityResolver packs two 0 to 100 quality scores into one int and splits them
 * back out.
 */
using System;
using System.Linq;
using System.Data;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware
{
    [ProtoBuf.ProtoContract]
    public class DFData
    {
        [ProtoBuf.ProtoMember(1)]
        public DateTime AddedTime;
        [ProtoBuf.ProtoMember(2)]
        public double CenterFreq;

        /// <summary>
        /// Not a protobuf member; only the DataRow constructor sets it.
        /// </summary>
        public int Index;
        [ProtoBuf.ProtoMember(8)]
        public int Quality;

        [ProtoBuf.ProtoMember(7)]
        public double RelativeBearing;
        [ProtoBuf.ProtoMember(9)]
        public int SignalLevel;
        [ProtoBuf.ProtoMember(4)]
        public int SignalSquelch;

        [ProtoBuf.ProtoMember(6)]
        public string AntennaOrientation = string.Empty;
        [ProtoBuf.ProtoMember(10)]
        public double Bandwidth = -1.0;
        [ProtoBuf.ProtoMember(5)]
        public string IntegrationTime = string.Empty;
        [ProtoBuf.ProtoMember(3)]
        public string ReceiverMode = string.Empty;
        
        /// <summary>
        /// A new record is stamped with the local time; UpdateTime restamps a reused one.
        /// </summary>
        public DFData()
        {
            AddedTime = DateTime.Now;
        }

        /// <summary>
        /// Column names must match those in DFHardware.Format. Each cell is cast directly, so a
        /// missing column or a null or differently typed value throws.
        /// </summary>
        public DFData(DataRow row, int index)
        {
            PopulateFromDataRow(row);
            Index = index;
        }

        /// <summary>
        /// Gives the values in the table's column order, with text in single quotes and the time as
        /// yyyy-MM-dd HH:mm:ss.fff. The bearing is rounded to at most two decimals, so 123.456
        /// becomes 123.46.
        /// </summary>
        public override string ToString()
        {
            return "'" + AddedTime.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "', " + CenterFreq.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", '" + ReceiverMode + "', " + SignalSquelch.ToString() + ", '" +
                IntegrationTime + "', '" + AntennaOrientation + "', " + RelativeBearing.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + ", " + Quality.ToString() + ", " + SignalLevel.ToString();
        }

        public void UpdateTime()
        {
            AddedTime = DateTime.Now;
        }
        
        #region Private Methods

        private void PopulateFromDataRow(DataRow row)
        {
            AddedTime = (DateTime)row["DateAdded"];
            CenterFreq = (double)row["CenterFreq"];
            ReceiverMode = (string)row["ReceiverMode"];
            SignalSquelch = (int)row["SignalSquelch"];
            IntegrationTime = (string)row["IntegrationTime"];
            AntennaOrientation = (string)row["AntennaOrientation"];
            RelativeBearing = (double)row["RelativeBearing"];
            Quality = (int)row["Quality"];
            SignalLevel = (int)row["SignalLevel"];
        }


        #endregion
    }

    /// <summary>
    /// Provides support for decoding quality values from DF instruments that support more
    /// than a single quality value.
    /// </summary>
    public static class BearingQualityResolver
    {
        /// <summary>
        /// When both scores are within 0 to 100, the result is normal*10000+unique, so 85 and 40
        /// give 850040; otherwise normal is returned as it is.
        /// </summary>
        public static int BuildComplexQuality(int normal0to100, int unique0to100)
        {
            if ((normal0to100 >= 0 && normal0to100 <= 100) && (unique0to100 >= 0 && unique0to100 <= 100))
                return (normal0to100 * 10000) + unique0to100;

            return normal0to100;
        }

        /// <summary>
        /// Values above 1000 are padded to seven digits and the first three are read, so 850040
        /// becomes "0850040" and gives 85. Smaller values come back unchanged, so a packed pair
        /// with normal 0 and unique 40 is returned as 40.
        /// </summary>
        public static int ResolveNormalQuality(int qual)
        {
            if (qual > 1000)
            {
                var qStr = qual.ToString("0000000");
                int res = 0;
                int.TryParse(qStr.Substring(0, 3), out res);
                return res;
            }

            return qual;
        }

        /// <summary>
        /// Reads digits 4 to 6 of the padded form, so "0850040" gives 40; values of 1000 or less
        /// are returned unchanged.
        /// </summary>
        public static int ResolveUniqueQuality(int qual)
        {
            if (qual > 1000)
            {
                var qStr = qual.ToString("0000000");
                int res = 0;
                int.TryParse(qStr.Substring(4, 3), out res);
                return res;
            }

            return qual;
        }
    }
}
