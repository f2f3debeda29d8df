/*
 * These tests check that a recording written by FileWriter reads back through FileReader and the
 * DataSource classes, and that NetConnectionHostDetails splits a recording's time into chunk file
 * names. Both recording tests follow the same order. They write to a fresh temp .db file, call
 * Configure with new hardware objects, then StartWriting, StoreHardware, the timestamped Add calls
 * and StopWriting. Only after that do they open the file with a reader. Timestamps are set on
 * every record before it is added, so the reader's times and counts follow from the loop values.
 */
using System;
using System.IO;
using System.Linq;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.FileInterface;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using GARMETIX.Spectrum.Foxhunt.Core.TestNode;
using Xunit;

namespace GARMETIX.Spectrum.Tests.FoxhuntCore
{
    public class RecordingTests
    {
        [Fact]
        public void FileWriter_RecordingReadsBackThroughFileReaderAndDataSources()
        {
            // The GUID in "N" form gives a unique file name, so runs never share or reuse a
            // database.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            var df = new DFHardware(); var rx = new RXHardware(); var sa = new SAHardware(); var dmm = new DMMHardware();
            // The 250 ms part means StartTime can only equal t0 if the file keeps milliseconds.
            var t0 = new DateTime(2024, 5, 1, 8, 0, 0, 250);
            var fakeDF = new FakeDirectionFinder(146.52, "FM", "MS200", 1);
            var fakeSA = new FakeSpectrumAnalyzer(146.52, .02, 0.00002, 0);

            var writer = new FileWriter();
            writer.Configure(df, rx, sa, dmm);
            writer.StartWriting(file);
            writer.StoreHardware(df, rx, sa, dmm);
            for (int i = 0; i < 3; i++)
            {
                DFData d = fakeDF.GetDataObject(30 * i, 0, 60, 0);
                // DF records and GPS fixes land on whole seconds from t0. SA sweeps land half a
                // second later, so the last sweep, at t0 + 2.5 s, is the latest record in the file
                // and sets StopTime.
                d.AddedTime = t0.AddSeconds(i);
                writer.AddDFData(this, d);
                // Latitude is 41.0 + i / 100.0, giving 41.0, 41.01 and 41.02. Dividing by 100.0
                // keeps the division in double arithmetic.
                writer.AddGPSData(this, new GPSData(41.0 + i / 100.0, -73.5, 120, 45, 30) { AddedTime = t0.AddSeconds(i) });
                SAData s = fakeSA.GetDataObject();
                s.AddedTime = t0.AddSeconds(i + 0.5);
                writer.AddSAData(this, s);
            }
            // With SaveDF off, the fourth DF record added next is not stored, which is why the DF
            // source counts 3 records rather than 4.
            writer.SaveDF = false;
            writer.AddDFData(this, fakeDF.GetDataObject(0, 0, 60, 0));
            writer.StopWriting();

            var reader = new FileReader();
            reader.AbsorbDatabaseFromDisk(file);
            Assert.Equal(t0, reader.StartTime);
            Assert.Equal(t0.AddSeconds(2.5), reader.StopTime);
            // StoreHardware was called once, so the first DF hardware table holds one row.
            Assert.Equal(1, reader.DFHardware.Tables[0].Rows.Count);

            var dfSource = new DataSourceDF(reader.DF);
            Assert.Equal(3, dfSource.NumberRecords);
            Assert.Equal(new[] { 0.0, 30.0, 60.0 }, dfSource.MasterDataSet.Select(x => x.RelativeBearing));
            // Index 2 is the last of the three stored DF records, and its centre frequency is the
            // fake finder's 146.52.
            Assert.Equal(146.52, dfSource.MasterDataSet[2].CenterFreq);

            var saSource = new DataSourceSA(reader.SA);
            Assert.Equal(3, saSource.NumberRecords);
            // Each stored sweep keeps the full trace length of a sweep fresh from the fake
            // analyzer.
            Assert.Equal(fakeSA.GetDataObject().Trace.Length, saSource.SpectrumTraces[0].Length);

            // The GPS source is given the time/power pairs from both the SA and DF sources, with
            // the last two arguments null. MaximumTime comes out as t0 + 2 s, the last GPS fix,
            // and not the later sweep at t0 + 2.5 s.
            var gps = new DataSourceGPS(reader.GPS, saSource.GPSTimeVsPowerPairs, dfSource.GPSTimeVsPowerPairs, null, null);
            Assert.Equal(new[] { 41.0, 41.01, 41.02 }, gps.Latitudes);
            Assert.Equal(t0.AddSeconds(2), gps.MaximumTime);
            File.Delete(file);
        }

        [Fact]
        public void DataSourceSA_KeepsARecordingOfTwoSweepsAndFindsThePeakInTheFirst()
        {
            // Two sweeps are written one second apart, and bin 10 of the first sweep is set to 0.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            var df = new DFHardware(); var rx = new RXHardware(); var sa = new SAHardware(); var dmm = new DMMHardware();
            var fakeSA = new FakeSpectrumAnalyzer(146.52, .02, 0.00002, 0);
            var writer = new FileWriter();
            writer.Configure(df, rx, sa, dmm);
            writer.StartWriting(file);
            writer.StoreHardware(df, rx, sa, dmm);
            for (int i = 0; i < 2; i++)
            {
                SAData s = fakeSA.GetDataObject();
                s.AddedTime = new DateTime(2024, 5, 1, 8, 0, i);
                if (i == 0)
                    s.Trace[10] = 0;
                writer.AddSAData(this, s);
            }
            writer.StopWriting();

            var reader = new FileReader();
            reader.AbsorbDatabaseFromDisk(file);
            var saSource = new DataSourceSA(reader.SA);
            Assert.True(saSource.HasData);
            Assert.Equal(2, saSource.NumberRecords);
            // MaximumPower equals the 0 written into the first sweep, so the maximum is taken over
            // every stored sweep and not only the latest.
            Assert.Equal(0, saSource.MaximumPower);
            File.Delete(file);
        }

        [Fact]
        public void GetAllFileNames_SlicesNormalAndDVRRecordings()
        {
            var details = new NetConnectionHostDetails();
            details.UserInfo.LastName = "Doe";
            // A 75-minute recording in half-hour chunks gives three files: two of 30 minutes and a
            // 15-minute tail that ends with the recording.
            details.RecordingInfo = new RecordingInformation { StartTime = new DateTime(2024, 5, 1, 8, 0, 0), Duration = TimeSpan.FromMinutes(75), ChunkTimeInHours = 0.5 };
            Assert.Equal(new[] { "Doe 2024-05-01_08.00 to 2024-05-01_08.30.db", "Doe 2024-05-01_08.30 to 2024-05-01_09.00.db", "Doe 2024-05-01_09.00 to 2024-05-01_09.15.db" },
                details.GetAllFileNames().Select(x => x.Item3));
            // One second before the second chunk ends still maps to the second chunk's file.
            Assert.Equal("Doe 2024-05-01_08.30 to 2024-05-01_09.00.db", details.GetFileName(new DateTime(2024, 5, 1, 8, 59, 59)));
            // The recording's end instant maps to no file, so each range excludes its end.
            Assert.Null(details.GetFileName(new DateTime(2024, 5, 1, 9, 15, 0)));

            var dvr = new NetConnectionHostDetails();
            dvr.UserInfo.LastName = "Doe";
            // In DVR mode, a start 30 days back is clipped to the storage window, so the first
            // name does not begin at the configured start.
            dvr.RecordingInfo = new RecordingInformation { StartTime = DateTime.Now.AddDays(-30), Duration = DVRStorage.InDVRMode, ChunkTimeInHours = 1 };
            var names = dvr.GetAllFileNames();
            DateTime oldest = DVRStorage.StartTime(dvr.RecordingInfo.StartTime);
            Assert.True(oldest > dvr.RecordingInfo.StartTime);
            // The window is taken from the clock as it is built, so only to within a second here.
            Assert.InRange((oldest.AddHours(-5) - names[0].Item1).TotalSeconds, 0, 1);
            // The last name's end lies beyond the current time plus DVRStorage.Capacity.
            Assert.True(names.Last().Item2 > DateTime.Now + DVRStorage.Capacity);
            // Names start 5 hours before the oldest retained time and are one hour each, so oldest
            // + 30 min is 5.5 hours in and falls in chunk index 5.
            Assert.Equal(5, dvr.GetFileNameIndexFromDateTime(oldest.AddMinutes(30)));
        }
    }
}
