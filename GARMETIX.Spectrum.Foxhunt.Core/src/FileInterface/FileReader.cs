/*
 * Loads a recorded session from an SQLite file into in-memory DataSets, one per table, and works
 * out the session's time span. AbsorbDatabaseFromDisk attaches an SQLInterface to the file and
 * reads the SA, DF, GPS, RX and DMM tables. It folds their DateAdded values into one array, then
 * reads the five hardware tables and closes the connection. EmptyDataSets disposes and clears all
 * ten sets, so it must follow a completed Absorb call; called earlier, it throws on the null
 * properties. The two private helpers compute similar bounds with SQL aggregates, but over DF, SA,
 * RX and GPS only.
 */
using GARMETIX.Spectrum.Logging;
using System;
using System.Data;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.Core.FileInterface
{
    public class FileReader
    {
        #region MEMBERS 

        /// <summary>
        /// Receives warnings for any measurement table whose timestamps could not be read.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger("FileReader");

        #endregion 

        #region PROPERTIES 

        /// <summary>
        /// Each set holds the result of one SELECT * read. GetDataSet swallows read errors, so a
        /// missing table shows up as a set with no tables rather than as null.
        /// </summary>
        public DataSet                   DF                 { get; private set; }
        public DataSet                   GPS                { get; private set; }
        public DataSet                   RX                 { get; private set; }
        public DataSet                   DMM                { get; private set; }
        public DataSet                   SA                 { get; private set; }
        /// <summary>
        /// Hardware sets are read after the time span is computed, and the connection is still open
        /// at that point.
        /// </summary>
        public DataSet                   DFHardware         { get; private set; }
        public DataSet                   GPSHardware        { get; private set; }
        public DataSet                   RXHardware         { get; private set; }
        public DataSet                   DMMHardware        { get; private set; }
        public DataSet                   SAHardware         { get; private set; }
        /// <summary>
        /// Earliest and latest DateAdded across the five measurement tables, or default(DateTime)
        /// for both when none could be read.
        /// </summary>
        public DateTime                  StartTime          { get; private set; }
        public DateTime                  StopTime           { get; private set; }

        #endregion 

        #region CONSTRUCTOR 

        public FileReader() { }

        #endregion 

        #region INTERFACE METHODS 
        /// <summary>
        /// Reading order matters only in that every GetDataSet call must come before CloseDatabase,
        /// which drops the connection they use.
        /// </summary>
        public void AbsorbDatabaseFromDisk(string filename)
        {
            SQLInterface sqlInterface = new SQLInterface();
            sqlInterface.CreateNewDataBase(filename);

            SA = sqlInterface.GetDataSet("SA");
            DF = sqlInterface.GetDataSet("DF");
            GPS = sqlInterface.GetDataSet("GPS");
            RX = sqlInterface.GetDataSet("RX");
            DMM = sqlInterface.GetDataSet("DMM");

            DateTime[] dateTimeArraySA;
            DateTime[] dateTimeArrayDF;
            DateTime[] dateTimeArrayGPS;
            DateTime[] dateTimeArrayRX;
            DateTime[] dateTimeArrayDMM;
            // Starts empty so that each table's Union can fold into it. Union drops duplicate
            // timestamps, which cannot change the minimum or maximum.
            DateTime[] dateTimeArrayTotal = new DateTime[0];

            // SA DATETIME ARRAY 
            try
            {
                // Each table sits in its own try block, so one failure only logs a warning and the
                // rest still contribute. A missing table makes Tables[0] throw. A missing
                // DateAdded column or a NULL value makes Field<DateTime> throw.
                dateTimeArraySA = SA.Tables[0].AsEnumerable().Select(r => r.Field<DateTime>("DateAdded")).ToArray();
                dateTimeArrayTotal = dateTimeArrayTotal.Union(dateTimeArraySA).ToArray();
            }
            catch (Exception exc)
            {
                Logger.Warn("SA DB Error: " + exc.Message);
            }

            // DF DATETIME ARRAY
            try
            {
                dateTimeArrayDF = DF.Tables[0].AsEnumerable().Select(r => r.Field<DateTime>("DateAdded")).ToArray();
                dateTimeArrayTotal = dateTimeArrayTotal.Union(dateTimeArrayDF).ToArray();
            }
            catch (Exception exc)
            {
                Logger.Warn("DF DB Error: " + exc.Message);
            }

            // GPS DATETIME ARRAY
            try
            {
                dateTimeArrayGPS = GPS.Tables[0].AsEnumerable().Select(r => r.Field<DateTime>("DateAdded")).ToArray();
                dateTimeArrayTotal = dateTimeArrayTotal.Union(dateTimeArrayGPS).ToArray();
            }
            catch (Exception exc)
            {
                Logger.Warn("GPS DB Error: " + exc.Message);
            }

            // RX DATETIME ARRAY
            try
            {
                dateTimeArrayRX = RX.Tables[0].AsEnumerable().Select(r => r.Field<DateTime>("DateAdded")).ToArray();
                dateTimeArrayTotal = dateTimeArrayTotal.Union(dateTimeArrayRX).ToArray();
            }
            catch (Exception exc)
            {
                Logger.Warn("RX DB Error: " + exc.Message);
            }

            // DMM DATETIME ARRAY
            try
            {
                dateTimeArrayDMM = DMM.Tables[0].AsEnumerable().Select(r => r.Field<DateTime>("DateAdded")).ToArray();
                dateTimeArrayTotal = dateTimeArrayTotal.Union(dateTimeArrayDMM).ToArray();
            }
            catch (Exception exc)
            {
                Logger.Warn("DMM DB Error: " + exc.Message);
            }

            // DefaultIfEmpty supplies one default(DateTime) when no timestamps were gathered, so
            // Min and Max don't throw on an empty sequence. Example: SA times 10:00 and 10:05 plus
            // GPS 09:58 give a start of 09:58 and a stop of 10:05.
            StartTime = dateTimeArrayTotal.DefaultIfEmpty().Min();
            StopTime = dateTimeArrayTotal.DefaultIfEmpty().Max(); 

            DFHardware = sqlInterface.GetDataSet("DFHardware");
            GPSHardware = sqlInterface.GetDataSet("GPSHardware");
            RXHardware = sqlInterface.GetDataSet("RXHardware");
            DMMHardware = sqlInterface.GetDataSet("DMMHardware");
            SAHardware = sqlInterface.GetDataSet("SAHardware");

            sqlInterface.CloseDatabase();
        }

        /// <summary>
        /// Disposes every set before nulling the properties. Any null property (for example after a
        /// second call) throws at its Dispose, and the sets after it are left as they were.
        /// </summary>
        public void EmptyDataSets()
        {
            SA.Dispose();
            DF.Dispose();
            RX.Dispose();
            GPS.Dispose();
            DMM.Dispose();

            SAHardware.Dispose();
            DFHardware.Dispose();
            RXHardware.Dispose();
            GPSHardware.Dispose();
            DMMHardware.Dispose();

            SA = DF = GPS = RX = DMM = null;
            SAHardware = DFHardware = RXHardware = GPSHardware = DMMHardware = null;
        }

        #endregion 

        #region UTILITIES 
        /// <summary>
        /// Takes the per-table MAX(DateAdded) of DF, SA, RX and GPS, unions those rows and takes
        /// the overall MAX. It returns new DateTime() when the reader has no rows and
        /// DateTime.MaxValue on any failure, such as a missing table.
        /// </summary>
        private DateTime GetMissionEndTime(SQLInterface db)
        {
            try
            {
                DateTime endTime = new DateTime();
                System.Data.SQLite.SQLiteDataReader dr = db.Query("SELECT MAX(MaxDateAdded) from (" +
                    "SELECT MAX(DateAdded) as MaxDateAdded from DF union " +
                    "SELECT MAX(DateAdded) as MaxDateAdded from SA as MaxDateAdded union " +
                    "SELECT MAX(DateAdded) as MaxDateAdded from RX as MaxDateAdded union " +
                    "SELECT MAX(DateAdded) as MaxDateAdded from GPS as MaxDateAdded) AS UnionedDateAddedTables");

                // An aggregate query still yields a row when the tables are empty, so GetDateTime
                // reads whatever value that row holds.
                if (dr.HasRows)
                {
                    dr.Read();
                    endTime = dr.GetDateTime(0);
                }

                dr.Close();
                return endTime;
            }
            catch
            {
                return DateTime.MaxValue;
            }
        }

        /// <summary>
        /// Mirrors GetMissionEndTime with MIN, returning DateTime.MinValue on any failure, so the
        /// two failure values bracket every real time.
        /// </summary>
        private DateTime GetMissionStartTime(SQLInterface db)
        {
            try
            {
                DateTime startTime = new DateTime();
                System.Data.SQLite.SQLiteDataReader dr = db.Query("SELECT MIN(MinDateAdded) from (" +
                    "SELECT MIN(DateAdded) as MinDateAdded from DF union " +
                    "SELECT MIN(DateAdded) as MinDateAdded from SA as MinDateAdded union " +
                    "SELECT MIN(DateAdded) as MinDateAdded from RX as MinDateAdded union " +
                    "SELECT MIN(DateAdded) as MinDateAdded from GPS as MinDateAdded) AS UnionedDateAddedTables");

                if (dr.HasRows)
                {
                    dr.Read();
                    startTime = dr.GetDateTime(0);
                }

                dr.Close();
                return startTime;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        #endregion 
    }
}
