/*
 * Holds one timestamped set of meter readings and converts it between three forms: protobuf-net
 * fields, a comma-separated text line written by ToString and parsed by the string constructor,
 * and a database row read by PopulateFromDataRow. The text line is a quoted timestamp, the channel
 * count, then three fields per reading. The row must have DateAdded and Channels columns followed
 * by one column triplet per channel, the layout DMMHardware.Format declares.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using GARMETIX.Spectrum.DFTools.DMM.Classes;
using ProtoBuf;
using log4net;

namespace GARMETIX.Spectrum.DFTools.DMM.Hardware
{
    [ProtoContract]
    public class DMMData
    {
        #region Properties...
        /// <summary>
        /// Not a ProtoMember, so protobuf-net neither writes nor restores it; of the constructors,
        /// only the DataRow one sets it.
        /// </summary>
        public int Index;

        [ProtoMember(1)]
        public DateTime AddedTime;

        [ProtoMember(2)]
        public int Channels;

        /// <summary>
        /// OverwriteList makes protobuf-net replace the array the parameterless constructor already
        /// allocated, instead of appending the stored readings to it.
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        public DMMDataValue[] Meters;
        #endregion
        #region Constructors...
        public DMMData()
        {
            AddedTime = DateTime.Now;
            Channels = 1;
            Meters = new DMMDataValue[1];
        }

        public DMMData(int numChannels)
        {
            AddedTime = DateTime.Now;
            Channels = numChannels;
            Meters = new DMMDataValue[numChannels];
        }

        public DMMData(int numChannels, DMMDataValue[] _meters)
        {
            AddedTime = DateTime.Now;
            Channels = numChannels;
            Meters = _meters;
        }

        public DMMData(DataRow row, int index)
        {
            PopulateFromDataRow(row);
            Index = index;
        }

        public bool BoolFromString(string b)
        {
            if (b == "True") { return true; }
            return false;
        }

        //Serialize to a comma separated value list
        public override string ToString()
        {
            StringBuilder msrmts = new StringBuilder();
            foreach (DMMDataValue m in Meters)
            {
                msrmts.Append("," + m.ToString());
            }
            return "'" + AddedTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "', " + Channels.ToString() + msrmts.ToString();
        }

        //Update Time
        public void UpdateTime()
        {
            AddedTime = DateTime.Now;
        }

        public DMMDataValue[] ValuesFromString(string dmmRaw)
        {
            string[] d = dmmRaw.Split(',');
            // The last split element is skipped because the string constructor passes text ending
            // in a comma, whose final element is empty. Example: "'R1',1.5,'x'," gives four parts,
            // max 3, (3+2)/3 = 1 slot and one pass at i = 0; without the trailing comma max is 2
            // and the result is the same.
            int max = d.Length - 1;
            DMMDataValue[] values = new DMMDataValue[(max + 2) / 3];
            for (int i = 0; i < max; i += 3)
            {
                string nv = d[i] + "," + d[i + 1] + "," + d[i + 2];
                values[i / 3] = (DMMDataValue)nv;
            }
            return values;
        }
        
        private void PopulateFromDataRow(DataRow row)
        {
            AddedTime = (DateTime)row["DateAdded"];
            Channels = (int)row["Channels"];
            Meters = new DMMDataValue[Channels];

            if (Channels != 0)
            {
                // Columns 0 and 1 are DateAdded and Channels, so readings start at column 2 in
                // triplets; i / 3 maps column 2 to slot 0, 5 to 1 and 8 to 2. A Channels value of
                // 0 leaves an empty array.
                for (int i = 2; i < Channels * 3 + 2; i += 3)
                {
                    Meters[i / 3] = new DMMDataValue(
                        (DMMHardware.DMMChannels)Enum.Parse(typeof(DMMHardware.DMMChannels), (string)row[i]),
                        (double)row[i + 1],
                        (string)row[i + 2]);
                }
            }
        }
        #endregion

        #region Methods...

        public DMMData(string stringifiedInput)
        {
            //split string into sub components
            string[] arrayInput = stringifiedInput.Split(',');
            //parse datetime 
            DateTime.TryParseExact(arrayInput[0].Trim('\''), "yyyy-MM-dd HH:mm:ss.fff",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dtTemp);
            AddedTime = dtTemp;
            //parse channels
            Channels = Convert.ToInt32(arrayInput[1]);
            //remove the date and channel data
            string dmmString = string.Empty;
            // Rejoins every field after the timestamp and count, each followed by a comma that
            // ValuesFromString skips; a comma inside a description would shift every following
            // field.
            for (int i = 2; i < arrayInput.Length; i++)
            {
                dmmString = dmmString + arrayInput[i] + ",";
            }
            dmmString.TrimEnd(',');
            //convert remaining values to DMMDataValue[]
            Meters = ValuesFromString(dmmString);
        }
        #endregion
    }
}
