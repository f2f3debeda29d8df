/*
 * Records direction-finder, GPS, PRY, receiver, DMM and spectrum-analyzer samples as SQL rows
 * through a SQLInterface, building each statement from a FileDescription prefix plus the sample's
 * ToString text. Configure feeds the hardware to that FileDescription, StartWriting creates the
 * database from its table descriptions and opens the Writing gate, and StopWriting closes the gate
 * before closing the database. The Add…Data handlers share that gate, and UseDelta/Delta shift
 * every stored timestamp by the same offset. StoreHardware writes one time-stamped description row
 * per device type.
 */
using System;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;

namespace GARMETIX.Spectrum.Foxhunt.Core.FileInterface
{
    public class FileWriter
    {
        /// <summary>
        /// Receives every insert statement this class builds.
        /// </summary>
        private SQLInterface db = new SQLInterface();
        /// <summary>
        /// Holds the table and insert-prefix text; its state comes only from Configure.
        /// </summary>
        private FileDescription fd = new FileDescription();

        public FileWriter()
        {
            // By default every device stream that checks a Save flag is recorded, nothing is
            // written until StartWriting, and no time offset is applied.
            SaveRX = SaveDMM = SaveSA = SaveDF = true;
            Writing = false;
            Delta = new TimeSpan(0);
            UseDelta = false;
        }

        public void Configure(DFHardware df, RXHardware rx, SAHardware sa, DMMHardware dmm)
        {
            fd.Config(df, rx, sa, dmm);
        }

        public void StoreHardware(DFHardware df, RXHardware rx, SAHardware sa, DMMHardware dmm)
        {
            AddDFDef(df);
            AddGPSDef();
            AddPRYDef();
            AddRXDef(rx);
            AddSADef(sa);
            AddDMMDef(dmm);
        }
        /// <summary>
        /// Added to each sample time when UseDelta is set; for example, 5 seconds turns a sample
        /// stamped 10:00:00.000 into 10:00:05.000.
        /// </summary>
        public TimeSpan Delta { get; set; }

        public bool IsWriting
        {
            get { return Writing; }
        }

        public bool SaveDF { get; set; }
        public bool SaveRX { get; set; }
        public bool SaveDMM { get; set; }
        public bool SaveSA { get; set; }
        public bool UseDelta { get; set; }
        /// <summary>
        /// Set only by StartWriting and StopWriting; every data handler and ForceDate checks it, so
        /// calls made outside a session do nothing.
        /// </summary>
        private bool Writing { get; set; }

        public void AddDFData(object sender, DFData d)
        {
            if (Writing && SaveDF)
            {
                // The offset is applied to the sample object itself before it is turned into the
                // VALUES text.
                if (UseDelta)
                {
                    d.AddedTime += Delta;
                }
                db.InsertRow(fd.DFData + " VALUES (" + d.ToString() + ")");
            }
        }

        public void AddGPSData(object sender, GPSData d)
        {
            if (Writing)
            {
                if (UseDelta)
                {
                    d.AddedTime += Delta;
                }
                db.InsertRow(fd.GPSData + " VALUES (" + d.ToString() + ")");
            }
        }

        public void AddPRYData(object sender, PRYData d)
        {
            if (Writing)
            {
                if (UseDelta)
                {
                    d.AddedTime += Delta;
                }
                db.InsertRow(fd.PRYData + " VALUES (" + d.ToString() + ")");
            }
        }

        public void AddRXData(object sender, RXData d)
        {
            if (Writing)
            {
                if (UseDelta)
                {
                    d.AddedTime += Delta;
                }
                db.InsertRow(fd.RXData + " VALUES (" + d.ToString() + ")");
            }
        }

        public void AddDMMData(object sender, DMMData d)
        {
            if (Writing)
            {
                if (UseDelta)
                {
                    d.AddedTime += Delta;
                }
                db.InsertRow(fd.DMMData + " VALUES (" + d.ToString() + ")");
            }
        }

        public void AddSAData(object sender, SAData d)
        {
            // Spectrum data is the only stream besides DF that can be switched off by its Save
            // flag.
            if (Writing && SaveSA)
            {
                if (UseDelta)
                {
                    d.AddedTime += Delta;
                }
                db.InsertRow(fd.SAData + " VALUES (" + d.ToString() + ")");
            }
        }

        public void AddDFDef(DFHardware df)
        {
            string SQL = String.Empty;
            SQL = SQL + fd.DFDesc + " VALUES ('";
            // Millisecond-precision local time, quoted as the first value of the row.
            SQL = SQL + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
            SQL = SQL + ")";
            db.InsertRow(SQL);
        }

        public void AddGPSDef()
        {
            string SQL = String.Empty;
            SQL = SQL + fd.GPSDesc + " VALUES ('";
            SQL = SQL + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
            SQL = SQL + ")";
            db.InsertRow(SQL);
        }

        public void AddPRYDef()
        {
            string SQL = String.Empty;
            SQL = SQL + fd.PRYDesc + " VALUES ('";
            SQL = SQL + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
            SQL = SQL + ")";
            db.InsertRow(SQL);
        }

        public void AddRXDef(RXHardware rx)
        {
            string SQL = String.Empty;
            SQL = SQL + fd.RXDesc + " VALUES ('";
            SQL = SQL + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
            SQL = SQL + ")";
            db.InsertRow(SQL);
        }

        public void AddDMMDef(DMMHardware dmm)
        {
            string SQL = String.Empty;
            SQL = SQL + fd.DMMDesc + " VALUES ('";
            SQL = SQL + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";

            // Appends one quoted key and one unquoted value per channel entry; two entries A→1 and
            // B→2 give VALUES ('time','A',1,'B',2).
            foreach (var k in dmm.ChannelStd)
            {
                SQL = SQL + ",'";
                SQL = SQL + k.Key.ToString() + "',";
                SQL = SQL + k.Value.ToString();
            }
            SQL = SQL + ")";
            db.InsertRow(SQL);
        }

        public void AddSADef(SAHardware sa)
        {
            string SQL = String.Empty;
            SQL = SQL + fd.SADesc + " VALUES ('";
            SQL = SQL + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
            SQL = SQL + ")";
            db.InsertRow(SQL);
        }

        /// <summary>
        /// Writes a spectrum row with zero numeric settings and an empty trace, stamped with the
        /// current time plus any offset; it ignores SaveSA but still needs Writing.
        /// </summary>
        public void ForceDate()
        {
            if (Writing)
            {
                DateTime dt = DateTime.Now;
                if (UseDelta)
                {
                    dt += Delta;
                }
                db.InsertRow("SA (DateAdded, CenterFreq, RBW, RefLevel, Units, NumberRecords, Span, Attenuation, PreAmp, DetectionMode, TraceNumber, TraceType, Trace) VALUES ('" + dt.ToString("yyyy-MM-dd HH:mm:ss.fff") + "', 0, 0, 0, 'dBm', 0, 0, 0, 'false', 'PosPeak', 0, 'Normal', '')");
            }
        }

        /// <summary>
        /// Uses whatever table descriptions fd holds now, so Configure has to come first for them
        /// to match the hardware.
        /// </summary>
        public void StartWriting(string filename)
        {
            // Create File
            db.CreateNewDataBase(filename, fd.TableDescriptions());
            // Allow to write output
            Writing = true;
        }

        /// <summary>
        /// Clearing Writing before the pause lets handlers already past their check finish their
        /// inserts during the 200 ms, while new calls are ignored before the database closes.
        /// </summary>
        public void StopWriting()
        {
            // Stop Write
            Writing = false;
            // Wait
            System.Threading.Thread.Sleep(200);
            // Close DB
            db.CloseDatabase();
        }
    }
}
