/*
 * Holds one pitch, roll and heading sample, with its declination, correction, mode letter and
 * time, and stores it as a table row. A sample comes from raw values, from a DataRow, or from the
 * default constructor used by protobuf serialization. ToString writes the fields in the same order
 * as the columns PRYHardware.Format declares. Format builds the table-creation text and the
 * insertion column list for HardwareTemplate.
 */
using ProtoBuf;
using System;
using System.Data;
using System.Globalization;

namespace GARMETIX.Spectrum.DFTools
{
    namespace GPS
    {
        [ProtoContract]
        public class PRYData
        {
            /// <summary>
            /// Not a ProtoMember, so it is never serialized; only the DataRow constructor sets it,
            /// otherwise it stays 0.
            /// </summary>
            public int Index;

            [ProtoMember(1)]
            public DateTime AddedTime;
            [ProtoMember(2)]
            public double Pitch;
            [ProtoMember(3)]
            public double Roll;
            [ProtoMember(4)]
            public double RawHeading;
            [ProtoMember(5)]
            public double Declination;
            [ProtoMember(6)]
            public double Correction;
            [ProtoMember(7)]
            public char DataMode = 'X';

            /// <summary>
            /// Default constructor to allow serialization, sets the data time to the current time
            /// </summary>
            public PRYData()
            {
                // Every value-taking constructor chains down to this one, so each sample gets the
                // local current time unless a later step overwrites it.
                AddedTime = DateTime.Now;
            }

            /// <summary>
            /// This constructor does not chain to this(), so AddedTime comes only from the row.
            /// </summary>
            public PRYData(DataRow row, int index) 
            {
                PopulateFromDataRow(row);
                Index = index;
            }

            /// <summary>
            /// Each longer overload runs the shorter one first, so the six-argument form sets
            /// Pitch, Roll, RawHeading, Correction and Declination before DataMode.
            /// </summary>
            public PRYData(double pit, double rol, double hdg) : this()
            {
                Pitch = pit;
                Roll = rol;
                RawHeading = hdg;
            }

            public PRYData(double pit, double rol, double hdg, double cor) : this(pit, rol, hdg)
            {
                Correction = cor;
            }

            public PRYData(double pit, double rol, double hdg, double cor, double dec) : this(pit, rol, hdg, cor)
            {
                Declination = dec;
            }

            public PRYData(double pit, double rol, double hdg, double cor, double dec, char mode) : this(pit, rol, hdg, cor, dec)
            {
                DataMode = mode;
            }

            public PRYData(double pit, double rol, double hdg, double cor, double dec, char mode, DateTimeOffset fixTime) : this(pit, rol, hdg, cor, dec, mode)
            {
                // The fix time replaces the Now stamp. It is shifted to local time and the offset
                // is dropped, so 12:00 +00:00 in a UTC+2 zone becomes 14:00.
                AddedTime = fixTime.ToLocalTime().DateTime;
            }


            public override string ToString()
            {
                // "0.#" keeps at most one decimal and no trailing zero, so 12.34 gives "12.3" and
                // 5.0 gives "5". Invariant culture keeps '.' as the decimal mark. The time and
                // mode are wrapped in single quotes.
                return "'" + AddedTime.ToString("yyyy-MM-dd HH:mm:ss.fff") + "', " + Pitch.ToString("0.#", CultureInfo.InvariantCulture) + ", " + Roll.ToString("0.#", CultureInfo.InvariantCulture) + ", " + RawHeading.ToString("0.#", CultureInfo.InvariantCulture) +
                    ", " + Declination.ToString("0.#", CultureInfo.InvariantCulture) + ", " + Correction.ToString("0.#", CultureInfo.InvariantCulture) + ", '" + DataMode.ToString() + "'";
            }

            /// <summary>
            /// The direct casts throw if a column is DBNull or holds another type. The char column
            /// reads back as a one-letter string.
            /// </summary>
            private void PopulateFromDataRow(DataRow row)
            {
                AddedTime = (DateTime)row["DateAdded"];
                Pitch = (double)row["Pitch"];
                Roll = (double)row["Roll"];
                RawHeading = (double)row["RawHeading"];
                Declination = (double)row["Declination"];
                Correction = (double)row["Correction"];
                DataMode = Convert.ToChar(row["DataMode"]);
            }
        }


        public class PRYHardware : HardwareCore
        {
            /// <summary>
            /// Both strings are rebuilt on every get, and the columns are listed in the same order
            /// as in PRYData.ToString.
            /// </summary>
            public override HardwareTemplate Format
            {
                get
                {
                    string creationString = "CREATE TABLE IF NOT EXISTS PRY (";
                    string insertionString = "PRY (";
                    creationString += "DateAdded datetime, ";
                    insertionString += "DateAdded, ";
                    creationString += "Pitch float, ";
                    insertionString += "Pitch, ";
                    creationString += "Roll float, ";
                    insertionString += "Roll, ";
                    creationString += "RawHeading float, ";
                    insertionString += "RawHeading, ";
                    creationString += "Declination float, ";
                    insertionString += "Declination,";
                    creationString += "Correction float, ";
                    insertionString += "Correction, ";
                    // The last column has no trailing comma, so the closing parenthesis follows it
                    // directly.
                    creationString += "DataMode char ";
                    insertionString += "DataMode ";
                    creationString += ")";
                    insertionString += ")";
                    return new HardwareTemplate(creationString, insertionString);
                }
            }
        }
    }
}
