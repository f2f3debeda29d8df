using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Threading;
using GARMETIX.Spectrum.DFTools;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using Xunit;

namespace GARMETIX.Spectrum.Tests.DFTools.Foundation
{
    /// <summary>
    /// Records go into SQLite the way the recorder writes them (the hardware's CREATE TABLE, then
    /// "INSERT INTO " + its column list + " VALUES (" + record.ToString() + ")") and come back through
    /// the DataRow constructors that playback uses.
    /// </summary>
    public class RecordTests
    {
        internal static DataRow StoreAndReadBack(HardwareTemplate format, string table, object record)
        {
            using (var db = new SQLiteConnection("Data Source=:memory:"))
            {
                db.Open();
                new SQLiteCommand(format.Structure, db).ExecuteNonQuery();
                new SQLiteCommand("INSERT INTO " + format.DataFormat + " VALUES (" + record + ")", db).ExecuteNonQuery();
                var ds = new DataSet();
                new SQLiteDataAdapter("SELECT * FROM \"" + table + "\"", db).Fill(ds);
                return ds.Tables[0].Rows[0];
            }
        }

        private static readonly DateTime Time = new DateTime(2024, 5, 6, 7, 8, 9, 250);

        [Fact]
        public void GpsPointSurvivesTheRecorder()
        {
            var gps = new GPSData(39.7392, -104.9903, 5280, 271.5, 35.2) { AddedTime = Time };

            var back = new GPSData(StoreAndReadBack(GPSInterface.GenericHardware.Format, "GPS", gps), 3);

            Assert.Equal(new object[] { Time, 39.7392, -104.9903, 5280.0, 271.5, 35.2, 3 },
                new object[] { back.AddedTime, back.Latitude, back.Longitude, back.Altitude, back.Heading, back.Speed, back.Index });
        }

        [Fact]
        public void ReceiverReadingSurvivesTheRecorder()
        {
            var rx = new RXData { AddedTime = Time, Frequency = 146.52, DemodMode = "FM", RFSquelchSetting = 20, SignalMeter = 57, Bandwidth = "kHz15" };

            var back = new RXData(StoreAndReadBack(new RXHardware().Format, "RX", rx), 0);

            Assert.Equal(new object[] { Time, 146.52, "FM", 20, 57, "kHz15" },
                new object[] { back.AddedTime, back.Frequency, back.DemodMode, back.RFSquelchSetting, back.SignalMeter, back.Bandwidth });
        }

        [Fact]
        public void PitchRollRecordKeepsItsModeLetter()
        {
            var pry = new PRYData(1.5, -2.5, 180, 0.5, 8.1, 'T') { AddedTime = Time };

            var back = new PRYData(StoreAndReadBack(GPSInterface.GenericGyro.Format, "PRY", pry), 0);

            Assert.Equal('T', back.DataMode);
            Assert.Equal(-2.5, back.Roll);
        }

        [Fact]
        public void MeterReadingFitsTheTableMadeWithNoMeterConnected()
        {
            var dmm = new DMMData(1, new[] { new DMMDataValue(DMMHardware.DMMChannels.Absolute, 12.5, "V DC") }) { AddedTime = Time };

            var back = new DMMData(StoreAndReadBack(new DMMHardware().Format, "DMM", dmm), 0);

            Assert.Equal(DMMHardware.DMMChannels.Absolute, back.Meters[0].DMMChannel);
            Assert.Equal(12.5, back.Meters[0].DMMLevel);
            Assert.Equal("V DC", back.Meters[0].DMMDescription);
        }

        [Fact]
        public void RecordsSurviveTheRecorderUnderACommaDecimalCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var dmm = new DMMData(1, new[] { new DMMDataValue(DMMHardware.DMMChannels.Absolute, 12.5, "V DC") }) { AddedTime = Time };
                Assert.Equal(12.5, new DMMData(StoreAndReadBack(new DMMHardware().Format, "DMM", dmm), 0).Meters[0].DMMLevel);
                // The node sends the same text to the program.
                Assert.Equal(12.5, new DMMData(dmm.ToString()).Meters[0].DMMLevel);
                var df = new DFData { AddedTime = Time, CenterFreq = 146.52, RelativeBearing = 123.45, ReceiverMode = "FMN", IntegrationTime = "MS200", AntennaOrientation = "Normal" };
                Assert.Equal(123.45, new DFData(StoreAndReadBack(new DFHardware().Format, "DF", df), 0).RelativeBearing);
                var pry = new PRYData(1.5, -2.5, 180, 0.5, 8.1, 'T') { AddedTime = Time };
                Assert.Equal(-2.5, new PRYData(StoreAndReadBack(GPSInterface.GenericGyro.Format, "PRY", pry), 0).Roll);
                var gps = new GPSData(39.7392, -104.9903, 5280, 271.5, 35.2) { AddedTime = Time };
                Assert.Equal(-104.9903, new GPSData(StoreAndReadBack(GPSInterface.GenericHardware.Format, "GPS", gps), 0).Longitude);
                var rx = new RXData { AddedTime = Time, Frequency = 146.52, DemodMode = "FM", RFSquelchSetting = 20, SignalMeter = 57, Bandwidth = "kHz15" };
                Assert.Equal(146.52, new RXData(StoreAndReadBack(new RXHardware().Format, "RX", rx), 0).Frequency);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
