using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using FileHelpers;
using System.Threading;
using GARMETIX.Spectrum.Utilities;
using GARMETIX.Spectrum.GeoLocation.DataFormat;
using GARMETIX.Spectrum.GeoLocation;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    /// <summary>
    /// Class encapsualtes functionality to connect locally to cached CALVEFEN site-data, remotely to the current site-data and
    /// updates the local cache with the current data.
    /// </summary>
    public class CALVEFENDataConnection
    {
        #region private variables
        /// <summary>
        /// private status variable indicates if the local data tables are loaded into memory
        /// </summary>
        private bool _tablesloaded;

        private Thread _loadDataThread;
        private static AutoResetEvent WaitForDownload = new AutoResetEvent(false);
        private static AutoResetEvent WaitForDataLoad = new AutoResetEvent(false);
        private string _LocalDBPath;
        private List<DataTable> _afmtables = new List<DataTable>(4);
        private DataTable _CALVEFENData = new DataTable();
        private CALVEFENDataSet _calvefenDataSet = new CALVEFENDataSet();

        /// <summary>
        /// holds any errors that occur during the synchronization process, if the attribute is
        /// None no errors occured.
        /// </summary>
        private CALVEFENFileManager.CALVEFENErrorMessage CALVEFENErrors = CALVEFENFileManager.CALVEFENErrorMessage.None;
        #endregion private variables

        #region CALVEFENDataConnectionComplete Event variables and definitions
        /// <summary>
        /// Defines a StatusUpdateEventArgs used to hold status values from elements of the Class 
        /// encapsated in this CALVEFENDataConnection
        /// </summary>
        public class StatusUpdateEventArgs : EventArgs
        {
            public int status;
            public string statusText;
            public DataConnectionError error;

            public StatusUpdateEventArgs(int status, string statusText, DataConnectionError error)
            {
                this.status = status;
                this.statusText = statusText;
                this.error = error;
            }
        }

        public class CALVEFENDataReadyEventArgs : EventArgs
        {
            public int status;
            public DataTable table;

            public CALVEFENDataReadyEventArgs(int status, DataTable table)
            {
                this.status = status;
                this.table = table;
            }
        }

        /// <summary>
        /// Delegate declaration for a CALVEFENDataConnectionComplete event
        /// </summary>
        public delegate void CALVEFENDataConnectionCompleteHandler(object sender, CALVEFENDataConnectionCompleteArgs e);

        /// <summary>
        /// Defines event arguments associated with the CALVEFENDataConnectionComplete event
        /// </summary>
        public class CALVEFENDataConnectionCompleteArgs : EventArgs
        {
            public List<DataConnectionError> ErrorConditons;
            public DataTable CALVEFENData;

            /// <summary>
            /// Contructor for the CALVEFENDataConnectionComplete Event argument object
            /// </summary>
            /// <param name="ErrorConditons"></param>
            /// <param name="CALVEFENData"></param>
            public CALVEFENDataConnectionCompleteArgs(List<DataConnectionError> ErrorConditons, DataTable CALVEFENData)
            {
                this.CALVEFENData = CALVEFENData;
                this.ErrorConditons = ErrorConditons;
            }
        }

        /// <summary>
        /// Defines the CALVEFENDataConnectionComplete event 
        /// </summary>
        public event CALVEFENDataConnectionCompleteHandler CALVEFENDataConnectionComplete = delegate { };

        #endregion

        #region CALVEFENDataConnectionProgress Event variables and definitions
        /// <summary>
        /// Delegate declaration for an CALVEFENDataConnectionProgress event
        /// </summary>
        public delegate void CALVEFENDataConnectionProgressHandler(object sender, CALVEFENDataConnectionProgressEventArgs e);

        /// <summary>
        /// defines a CALVEFENDataConnectionProgressEventArgs object for the CALVEFENDataConnectionProgress event
        /// </summary>
        public class CALVEFENDataConnectionProgressEventArgs : EventArgs
        {
            public string Message;
            public bool isPercentage;

            /// <summary>
            /// Contructor for the CALVEFENDataConnectionProgressEvent Event argument object
            /// </summary>
            /// <param name="Message"></param>
            /// <param name="isPercentage"></param>
            public CALVEFENDataConnectionProgressEventArgs(string Message, bool isPercentage)
            {
                this.Message = Message;
                this.isPercentage = isPercentage;
            }
        }

        /// <summary>
        /// Defines the CALVEFENDataConnectionProgress event 
        /// </summary>
        public event CALVEFENDataConnectionProgressHandler CALVEFENDataConnectionProgress = delegate { };

        #endregion

        #region CALVEFEN Table Definition Classes

        #region Radio Site Class Defintion
        /// <summary>
        /// Defines a class to import Radio Site Data rows from the GMF data file
        /// </summary>
        [FixedLengthRecord()]
        class RadioSite
        {
            /// <summary>
            /// Latitude in degrees. * 10000. Precision is 1000 (0.1 seconds).
            /// </summary>
            [FieldFixedLength(3)]
            [FieldConverter(ConverterKind.Double)]
            public double Latc;

            /// <summary>
            /// Longitude in degrees. * 10000 Precision is 1000 (0.1 seconds).
            /// </summary>
            [FieldFixedLength(4)]
            [FieldConverter(ConverterKind.Double)]
            public double Lonc;

            /// <summary>
            /// Field order in the class is column order in the file. A RadioSite record is 115
            /// characters wide, and with the default fixed mode each line must be exactly that
            /// long. Lat starts at character 8, after the 3-character Latc and 4-character Lonc
            /// fields.
            /// </summary>
            [FieldFixedLength(7)]
            [FieldConverter(typeof(DMSCoordConverter), "latitude")]
            public decimal Lat;

            [FieldFixedLength(8)]
            [FieldConverter(typeof(DMSCoordConverter), "longitude")]
            public decimal Lon;

            /// <summary>
            /// frequency multiplier
            /// </summary>
            [FieldFixedLength(1)]
            [FieldNullValue(typeof(decimal), "2")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal freqMultiplier;

            /// <summary>
            /// frequency output in MHz
            /// </summary>
            [FieldFixedLength(10)]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal Freq;

            /// <summary>
            /// antenna gain in db * 100. Precision is 1
            /// </summary>
            [FieldFixedLength(2)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal AntGain;

            /// <summary>
            /// antenna elevation in meters, Precision is 1
            /// </summary>
            [FieldFixedLength(5)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal AntElevation;

            /// <summary>
            /// Antenna height in meters. Precision is 1
            /// </summary>
            [FieldFixedLength(3)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal AntHeight;

            /// <summary>
            /// Power output in watts. * 10000. Precision is 0.0001
            /// </summary>
            [FieldFixedLength(1)]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal powMultiplier;

            [FieldFixedLength(11)]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal Power;

            [FieldFixedLength(4)]
            [FieldTrim(TrimMode.Right)]
            public string LicenseType = String.Empty;

            [FieldFixedLength(6)]
            [FieldTrim(TrimMode.Right)]
            public string LicenseNumber = String.Empty;

            /// <summary>
            /// Right trimming lets this 4-character State equal the 2-character State of FM and TV
            /// rows when states are grouped.
            /// </summary>
            [FieldFixedLength(4)]
            [FieldTrim(TrimMode.Right)]
            public string State = String.Empty;

            [FieldFixedLength(24)]
            [FieldTrim(TrimMode.Right)]
            public string City = String.Empty;

            [FieldFixedLength(3)]
            [FieldTrim(TrimMode.Right)]
            public string antennaRotation = string.Empty;
            
            [FieldFixedLength(8)]
            [FieldTrim(TrimMode.Right)]
            public string CallSign = String.Empty;

            /// <summary>
            /// Remark field containing a unique license identifier
            /// license type, license number, frequency
            /// </summary>
            [FieldFixedLength(5)]
            [FieldTrim(TrimMode.Right)]
            public string remark = String.Empty;

            [FieldFixedLength(6)]
            [FieldTrim(TrimMode.Right)]
            public string STC = String.Empty;


        } // end class RadioSite
        #endregion Radio Site Class Defintion

        #region AM Site Class Defintion
        /// <summary>
        /// defines a class for importing AM Site Data
        /// into a CALVEFENReferece Table
        /// </summary>
        [FixedLengthRecord()]
        class AmSite
        {
            /// <summary>
            /// Latitude in degrees * 10000
            /// </summary>
            [FieldFixedLength(3)]
            [FieldConverter(ConverterKind.Double)]
            public double Latc;

            /// <summary>
            /// Longitude in degrees * 10000.
            /// </summary>
            [FieldFixedLength(4)]
            [FieldConverter(ConverterKind.Double)]
            public double Lonc;

            /// <summary>
            /// Degrees Latitude
            /// </summary>
            [FieldFixedLength(7)]
            [FieldConverter(typeof(DMSCoordConverter), "latitude")]
            public decimal Lat;

            /// <summary>
            /// Degrees Longitude
            /// </summary>
            [FieldFixedLength(8)]
            [FieldConverter(typeof(DMSCoordConverter), "longitude")]
            public decimal Lon;

            /// <summary>
            /// Frequency in KHz
            /// </summary>
            [FieldFixedLength(9)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal Freq;

            /// <summary>
            /// Undeterimined notation
            /// </summary>
            [FieldFixedLength(1)]
            public string junk = string.Empty;

            /// <summary>
            /// Filler fields only keep later fields at their columns; removing one shifts ExpDate
            /// and CallSign. An AmSite record is 54 characters wide.
            /// </summary>
            [FieldFixedLength(4)]
            public string junk2 = String.Empty;

            /// <summary>
            /// Expiration Date
            /// </summary>
            [FieldFixedLength(5)]
            [FieldTrim(TrimMode.Right)]
            public string ExpDate = String.Empty;

            [FieldFixedLength(3)]
            public string junk3 = string.Empty;

            /// <summary>
            /// Callsign
            /// </summary>
            [FieldFixedLength(10)]
            [FieldTrim(TrimMode.Right)]
            public string CallSign = String.Empty;

        } // end class AmSite
        #endregion AM Site Class Defintion

        #region TV Site Class Defintion
        /// <summary>
        /// defines a class for importing TV Data
        /// </summary>
        [FixedLengthRecord(FixedMode.AllowVariableLength)]
        class TVSite
        {
            /// <summary>
            /// Latitude in degrees latitude * 10000
            /// </summary>
            [FieldFixedLength(3)]
            [FieldConverter(ConverterKind.Double)]
            public double Latc;

            /// <summary>
            /// Longitude in degrees longitude *10000
            /// </summary>
            [FieldFixedLength(4)]
            [FieldConverter(ConverterKind.Double)]
            public double Lonc;

            /// <summary>
            /// Latitude in degrees
            /// </summary>
            [FieldFixedLength(7)]
            [FieldConverter(typeof(DMSCoordConverter), "latitude")]
            public decimal Lat;

            /// <summary>
            /// Longitude in degrees
            /// </summary>
            [FieldFixedLength(8)]
            [FieldConverter(typeof(DMSCoordConverter), "longitude")]
            public decimal Lon;

            /// <summary>
            /// Station TV Channel translated into Frequency in MHz
            /// </summary>
            [FieldFixedLength(5)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal Freq;

            /// <summary>
            /// Power Input to the Anntenna in Horizontal Polarization in Kw
            /// </summary>
            [FieldFixedLength(6)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal PowHor;

            /// <summary>
            /// Power Input to the Anntenna in Vertical Polarization in Kw
            /// </summary>
            [FieldFixedLength(6)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal PowVert;

            /// <summary>
            /// Receiving Antenna Measure Above Sea Level in meters
            /// </summary>
            [FieldFixedLength(4)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal RCAMSLH;

            /// <summary>
            /// Receiving Antenna measure Above Sea level in Vertical Polarization in Kw
            /// </summary>
            [FieldFixedLength(4)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal RCAMSLV;

            /// <summary>
            /// Effective Radiated Power
            /// </summary>
            [FieldFixedLength(6)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal ERP;

            /// <summary>
            /// Callsign
            /// </summary>
            [FieldFixedLength(6)]
            [FieldTrim(TrimMode.Right)]
            public string CallSign = String.Empty;

            /// <summary>
            /// Station Service
            /// </summary>
            [FieldFixedLength(2)]
            [FieldTrim(TrimMode.Right)]
            public string Service = String.Empty;

            /// <summary>
            /// State
            /// </summary>
            [FieldFixedLength(2)]
            [FieldTrim(TrimMode.Right)]
            public string State = String.Empty;

            /// <summary>
            /// City
            /// </summary>
            [FieldFixedLength(30)]
            [FieldTrim(TrimMode.Right)]
            public string City = String.Empty;
            
            /// <summary>
            /// LicenseNumber and the other fields without FieldTrim keep their padding spaces.
            /// TVSite fields total 134 characters, and AllowVariableLength also accepts lines of
            /// other lengths.
            /// </summary>
            [FieldFixedLength(14)]
            public string LicenseNumber = String.Empty;

            [FieldFixedLength(6)]
            [FieldTrim(TrimMode.Right)]
            public string STC = String.Empty;

            [FieldFixedLength(6)]
            public string ExpDate = String.Empty;

            [FieldFixedLength(1)]
            public string antPolarization = String.Empty;

            [FieldFixedLength(5)]
            [FieldTrim(TrimMode.Right)]
            public string antennaRotation = String.Empty;

            [FieldFixedLength(5)]
            public string antennaID = String.Empty;

            [FieldFixedLength(1)]
            public string antennaType = String.Empty;

            [FieldFixedLength(3)]
            public string stationChannel = String.Empty;


        } // end class TVSite
        #endregion TV Site Class Defintion

        #region FM Site Class Definition
        /// <summary>
        /// defines a class for importing FM Data
        /// </summary>
        [FixedLengthRecord(FixedMode.AllowVariableLength)]
        class FMSite
        {
            /// <summary>
            /// Latitude in degrees latitude * 10000
            /// </summary>
            [FieldFixedLength(3)]
            [FieldConverter(ConverterKind.Double)]
            public double Latc;

            /// <summary>
            /// Longitude in degrees longitude *10000
            /// </summary>
            [FieldFixedLength(4)]
            [FieldConverter(ConverterKind.Double)]
            public double Lonc;

            /// <summary>
            /// Latitude in degrees
            /// </summary>
            [FieldFixedLength(7)]
            [FieldConverter(typeof(DMSCoordConverter), "latitude")]
            public decimal Lat;

            /// <summary>
            /// Longitude in degrees
            /// </summary>
            [FieldFixedLength(8)]
            [FieldConverter(typeof(DMSCoordConverter), "longitude")]
            public decimal Lon;

            /// <summary>
            /// Frequency in MHz
            /// </summary>
            [FieldFixedLength(5)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal Freq;
            
            /// <summary>
            /// Power Input to the Anntenna in Horizontal Polarization in Watts
            /// </summary>
            [FieldFixedLength(6)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal PowHor;

            /// <summary>
            /// Power Input to the Anntenna in Vertical Polarization in Watts
            /// </summary>
            [FieldFixedLength(6)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal PowVert;

            /// <summary>
            /// Receiving Antenna Measure Above Sea Level in meters
            /// </summary>
            [FieldFixedLength(4)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal RCAMSLH;

            /// <summary>
            /// Receiving Antenna measure Above Sea level in Vertical Polarization in Watts
            /// </summary>
            [FieldFixedLength(4)]
            [FieldNullValue(typeof(decimal), "0")]
            [FieldConverter(ConverterKind.Decimal)]
            public decimal RCAMSLV;


            /// <summary>
            /// Callsign
            /// </summary>
            [FieldFixedLength(6)]
            [FieldTrim(TrimMode.Right)]
            public string CallSign = String.Empty;

            /// <summary>
            /// Station Service
            /// </summary>
            [FieldFixedLength(2)]
            [FieldTrim(TrimMode.Right)]
            public string Service = String.Empty;

            /// <summary>
            /// State
            /// </summary>
            [FieldFixedLength(2)]
            [FieldTrim(TrimMode.Right)]
            public string State = String.Empty;

            /// <summary>
            /// City
            /// </summary>
            [FieldFixedLength(30)]
            [FieldTrim(TrimMode.Right)]
            public string City = String.Empty;

            /// <summary>
            /// FMSite fields total 124 characters, 10 fewer than TVSite, which also has ERP,
            /// antPolarization and stationChannel. Fields without FieldTrim keep their padding.
            /// </summary>
            [FieldFixedLength(14)]
            public string LicenseNumber = String.Empty;

            [FieldFixedLength(6)]
            [FieldTrim(TrimMode.Right)]
            public string STC = String.Empty;

            [FieldFixedLength(6)]
            public string ExpDate = String.Empty;

            [FieldFixedLength(5)]
            [FieldTrim(TrimMode.Right)]
            public string antennaRotation = String.Empty;

            [FieldFixedLength(5)]
            public string antennaID = String.Empty;

            [FieldFixedLength(1)]
            public string antennaType = String.Empty;

        } // end class FMSite
        #endregion FM Site Class Definition

        #region TwoDecimalConverter Class definition
        /// <summary>
        /// Defines a Data Converter for handling fields encoded with two decimal places
        /// input fields are divided by 100, output fields are multiplied by 100
        /// </summary>
        internal class TwoDecimalConverter : ConverterBase
        {

            public override object StringToField(string from)
            {
                // The value is divided by 100, so "12345" becomes 123.45.
                return Convert.ToDecimal(from) / 100;
            }

            public override string FieldToString(object from )
            {
                // The value is multiplied back by 100 and rounded to a whole number, so 123.45
                // becomes "12345" and 1.234 becomes "123".
                return (Math.Round((decimal)from * 100)).ToString();
            }
        } // end TwoDecimalConverter definition
        #endregion TwoDecimalConverter Class definition

        /// <summary>
        /// Converts signed degree-minute-second coordinate strings into decimal degrees
        /// </summary>  
        internal class DMSCoordConverter : ConverterBase
        {
            private string m_type;


            /// <summary>
            /// The parameterless form reads the latitude layout.
            /// </summary>
            public DMSCoordConverter() : this("latitude") { }

            public DMSCoordConverter(string type)
            {
                this.m_type = type;
            }

            public override object StringToField(string from)
            {
                int multiplier;
                decimal deg;
                decimal min;
                decimal seconds;
                double temp;
                decimal decCoord;

                // Only a leading "+" counts as positive. A "-", a space or any other first
                // character makes the value negative, and for longitude this happens before the
                // inversion below.
                if (from.Substring(0, 1) == "+")
                {
                    multiplier = 1;
                }
                else
                {
                    multiplier = -1;
                }

                // The latitude layout is sign, 2 degree digits, 2 minute digits and 2 second
                // digits, which fills the 7-character Lat fields. "+384530" gives 38 + 45/60 +
                // 30/3600, rounded to six places as 38.758333.
                if (m_type == "latitude")
                {
                    deg = System.Convert.ToDecimal(from.Substring(1, 2));
                    min = System.Convert.ToDecimal(from.Substring(3, 2));
                    seconds = System.Convert.ToDecimal(from.Substring(5, 2));
                }
                else
                {
                    // The longitude layout is sign, 3 degree digits, 2 minute digits and 2 second
                    // digits, which fills the 8-character Lon fields.
                    deg = System.Convert.ToDecimal(from.Substring(1, 3));
                    min = System.Convert.ToDecimal(from.Substring(4, 2));
                    // Longitude seconds that fail to parse count as 0. Degrees, minutes and
                    // latitude seconds go through Convert.ToDecimal and throw on non-numeric text.
                    if (Double.TryParse(from.Substring(6, 2), out temp))
                    {
                        seconds = (decimal)temp;
                    }
                    else
                    {
                        seconds = 0;
                    }
                    // For longitude the sign is inverted after it is read, so a leading "+" yields
                    // a negative value. "+0770130" gives -(77 + 1/60 + 30/3600) = -77.025000.
                    multiplier = -1 * multiplier;
                }
                decCoord = deg;
                if (min != 0)
                {
                    decCoord = decCoord + (min / 60);
                }
                if (seconds != 0)
                {
                    decCoord = decCoord + (seconds / 3600);
                }
                return decimal.Round(decCoord * multiplier, 6);
            }

            public override string FieldToString(object from)
            {
                return (Math.Round((decimal)from * 100)).ToString();
            }
        }
        #endregion CALVEFEN Table Definition Classes

        #region CALVEFEN Data Connection Setup
        /// <summary>
        /// enumerates the CALVEFEN tables that can be loaded from the local file
        /// </summary>
        public enum CALVEFENTableName
        {
            GMF,
            AM,
            FM,
            TV
        }

        /// <summary>
        /// Transient states of the connection method
        /// </summary>
        enum DataConnectionState
        {
            INIT,
            ISMEDIAAVAILABLE,
            ISINTERNETAVAILABLE,
            ISMEDIACURRENT,
            DOWNLOADDATA,
            LOADDATA,
            FINISH,
            ERROR
        }

        /// <summary>
        /// defines what errors may occur within the connection and synchronization process
        /// </summary>
        public enum DataConnectionError
        {
            NONE,
            NOINTERNET,
            NOMEDIA,
            DOWNLOADFAILED
        }

        public enum LoadTableResult {Ok, Fail};

        /// <summary>
        /// Lists of all errors occurring in the connection and synchronization process
        /// </summary>
        public List<DataConnectionError> CALVEFENDataConnectionErrorConditions = new List<DataConnectionError>();

        #endregion CALVEFEN Data Connection Setup

        #region Class methods
        /// <summary>
        /// Constructor for CALVEFENDataConnection
        /// </summary>
        public CALVEFENDataConnection()
        {
            // The default is the directory of the assembly file with a trailing separator, and
            // file names are appended to it directly.
            _LocalDBPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar;
            // The file manager's event is static, so it holds a reference to this instance and
            // forwards its status as progress for as long as the subscription lasts.
            CALVEFENFileManager.StatusEvent += new CALVEFENFileManager.StatusUpdateEventHandler(CALVEFENFileManager_StatusEvent);
        }

        /// <summary>
        /// CALVEFENFileManager_Status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CALVEFENFileManager_StatusEvent(object sender, CALVEFENFileManager.StatusUpdateEventArgs e)
        {
            // Both events start with an empty handler, so they can be raised without a null check.
            CALVEFENDataConnectionProgress(this, new CALVEFENDataConnectionProgressEventArgs(e.statusText, e.isPercentage));
        }

        /// <summary>
        /// Returns a string containing the file path of database file(s) defined during construction
        /// </summary>
        public string FilePath
        {
            get
            {
                return _LocalDBPath;
            }
            set
            {
                // A trailing separator is added unless one is present, so "C:\Data" becomes
                // "C:\Data\" on Windows. A null value becomes the separator alone.
                _LocalDBPath = (value != null && value.EndsWith(Path.DirectorySeparatorChar.ToString())) ? value : value + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Returns a DataTable containing the Site Data read from the supplied Database File
        /// </summary>
        public DataTable CALVEFENData
        {
            get
            {
                return _CALVEFENData;
            }
        }

        /// <summary>
        /// Get a module level reference to combined data stored locally.
        /// </summary>
        public CALVEFENDataSet RealData
        {
            get { return _calvefenDataSet; }
        }

        /// <summary>
        /// Returns a bool of the availability of an internet connection
        /// </summary>
        public bool isInternetAvailable
        {
            get { return CALVEFENFileManager.isInternetAvailable; }
        }

        /// <summary>
        /// Returns a bool of whether the local database is up to date with the remote media
        /// </summary>
        public bool isLocalDatabaseCurrent
        {
            get { return CALVEFENFileManager.isMediaCurrent; }
        }

        /// <summary>
        /// Returns a bool of whether the local database is loaded into memory
        /// </summary>
        public bool isLocalDatabaseLoaded { get; private set; }

        /// <summary>
        /// Returns a bool of whether the locally cached media is current
        /// </summary>
        public bool isMediaCurrent
        {
            get { return CALVEFENFileManager.isMediaCurrent; }
        }

        /// <summary>
        /// Returns a bool of whether the locally cached media is available
        /// </summary>
        public bool isMediaAvailable
        {
            get { return CALVEFENFileManager.isMediaAvailable; }
        }

        /// <summary>
        /// Public method that initialize the data syncronization and connection process state machine
        /// Uses a while loop and switch statement to cycle through the process methods based on state, the
        /// failure of external functions in provisioning data will thrown an exception. Exceptions may
        /// contain payload relating the detail of the cause of the exception. The exceptions must be caught
        /// and handled within this method. The intption of the CALVEFENDataConnectionComplete event is the completion
        /// of the method with or without errors. The states that the statemachine may be in are defined
        /// in the DataConnectionState enum. 
        /// </summary>
        /// <returns>void - event CALVEFENDataConnectionComplete event raised in all cases</returns>
        public void Connect()
        {
            // reset the status of the Local Database to false
            isLocalDatabaseLoaded = false;
            CALVEFENDataConnectionErrorConditions.Clear();

            DataConnectionState state = DataConnectionState.INIT;
            CALVEFENFileManager.Init();
            // Merge appends, so the rows and the state and city lists are cleared first; otherwise
            // a second Connect would duplicate them.
            if (_CALVEFENData != null && _CALVEFENData.Rows.Count >= 1)
            {
                _CALVEFENData.Clear();
                _calvefenDataSet.Clear();
            }

            bool hasInternet = false;
            bool hasMedia = false;

            while (state != DataConnectionState.FINISH)
            {
                switch (state)
                {
                    // INIT has four outcomes. If both internet and media are available, it checks
                    // whether the cache is current. Internet alone leads to a download. Media
                    // alone loads the cached files with no currency check. Neither records both
                    // errors and finishes with no rows.
                    case DataConnectionState.INIT:
                        // first thing to do is look for internet and media.
                        hasInternet = CALVEFENFileManager.isInternetAvailable;
                        hasMedia = CALVEFENFileManager.isMediaAvailable;

                        // if we have both, see if the media is up to date
                        if (hasInternet & hasMedia)
                        {
                            state = DataConnectionState.ISMEDIACURRENT;
                        }
                        else if (hasInternet && !hasMedia)
                        {
                            // we have internet but no media??? Go download
                            state = DataConnectionState.DOWNLOADDATA;
                        }
                        else if (!hasInternet & hasMedia)
                        {
                            state = DataConnectionState.LOADDATA;
                        }
                        else
                        {
                            // The completion event below is still raised, carrying these errors
                            // and a table with no rows.
                            CALVEFENDataConnectionErrorConditions.Add(DataConnectionError.NOMEDIA);
                            CALVEFENDataConnectionErrorConditions.Add(DataConnectionError.NOINTERNET);
                            state = DataConnectionState.FINISH;
                        }
                        break;

                    case DataConnectionState.ISMEDIACURRENT:
                        if (CALVEFENFileManager.isMediaCurrent)
                        {
                            state = DataConnectionState.LOADDATA;
                        }
                        else
                        {
                            state = DataConnectionState.DOWNLOADDATA;
                        }
                        break;

                    case DataConnectionState.LOADDATA:
                        // loadData blocks until loading ends, so FINISH always follows a completed
                        // or failed load.
                        loadData();
                        state = DataConnectionState.FINISH;
                        break;

                    case DataConnectionState.DOWNLOADDATA:
                        CALVEFENFileManager.DownloadCompleteEvent += new CALVEFENFileManager.DataDownloadEventHandler(CALVEFENFileManager_DownloadCompleteEvent);
                        try
                        {
                            CALVEFENFileManager.DownloadFiles();
                            // The handler is subscribed before DownloadFiles starts, and an
                            // AutoResetEvent that is set before WaitOne stays signaled, so a
                            // completion raised during the call is not missed. 20000 ms is a
                            // 20-second limit. On timeout DOWNLOADFAILED is recorded and the flow
                            // still goes on to the CALVEFENErrors check.
                            if (!WaitForDownload.WaitOne(20000))
                            {
                                CALVEFENDataConnectionErrorConditions.Add(DataConnectionError.DOWNLOADFAILED);
                            }
                        }
                        catch (GARMETIX.Spectrum.Utilities.CustomException ex)
                        {
                            CALVEFENDataConnectionErrorConditions.Add(DataConnectionError.DOWNLOADFAILED);
                            CALVEFENDataConnectionProgress(this, new CALVEFENDataConnectionProgressEventArgs(ex.Message, false));
                            state = DataConnectionState.ERROR;
                            // This break leaves only the switch. The loop then moves ERROR to
                            // FINISH, so nothing is loaded on this path.
                            break;
                        }
                        // Removal works with a new delegate instance because delegates compare
                        // equal by target and method.
                        CALVEFENFileManager.DownloadCompleteEvent -= new CALVEFENFileManager.DataDownloadEventHandler(CALVEFENFileManager_DownloadCompleteEvent);

                        // A failed download still loads the older cached files if they are
                        // present. With no cache, Connect finishes without data.
                        if (CALVEFENErrors != CALVEFENFileManager.CALVEFENErrorMessage.None)
                        {
                            if (CALVEFENFileManager.isMediaAvailable)
                            {
                                state = DataConnectionState.LOADDATA;
                            }
                            else
                            {
                                state = DataConnectionState.FINISH;
                            }
                        }
                        else
                        {
                            state = DataConnectionState.LOADDATA;
                        }
                        break;

                    case DataConnectionState.ERROR:
                        state = DataConnectionState.FINISH;
                        break;

                }
            }
            // raise the event that we are done.
            CALVEFENDataConnectionComplete(this, new CALVEFENDataConnectionCompleteArgs(CALVEFENDataConnectionErrorConditions, _CALVEFENData));
        }


        void CALVEFENFileManager_DownloadCompleteEvent(object sender, CALVEFENFileManager.DataDownloadEventArgs e)
        {
            // CALVEFENErrors is written before Set, so Connect reads the result of this download once
            // the wait releases it.
            CALVEFENErrors = e.DataDownloadError;
            WaitForDownload.Set();
        }

        /// <summary>
        /// Public method LoadData - initates a thread to load the CALVEFEN Site Database table files from the local
        /// file cache into an in memory DataTable. This module level DataTable will be used to searches
        /// </summary>
        public void loadData()
        {
            // LoadDataTables runs on this new thread, so the progress events it raises reach
            // subscribers on that thread rather than the caller's.
            _loadDataThread = new Thread(LoadDataTables);
            _loadDataThread.Start();
            // This blocks until LoadDataTables signals WaitForDataLoad, so the load is synchronous
            // for the caller and Connect raises its completion event only after it. Every path in
            // LoadDataTables must call Set, or this wait never returns.
            WaitForDataLoad.WaitOne();
        }

        /// <summary>
        /// Remove data files from datapath
        /// </summary>
        public void cleanDataDirectory()
        {
            DirectoryInfo directory = new DirectoryInfo(_LocalDBPath);
            // This deletes every file and, recursively, every subdirectory under _LocalDBPath. The
            // path must name a directory, and nothing in it is kept.
            foreach (FileInfo file in directory.GetFiles()) file.Delete(); 
            foreach (DirectoryInfo subDirectory in directory.GetDirectories()) subDirectory.Delete(true); 
            
        }

        /// <summary>
        /// Returns the data file name of an CALVEFEN table
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>

        private string GetTableNamefromEnum(CALVEFENTableName table)
        {
            // CALVEFENTableName.AM gives "AMAll.dat". Renaming an enum member changes both the file
            // name looked for and the Source value.
            return table.ToString() + "All.dat";
        }

        /// <summary>
        /// Public abort thread method for shutting down threads when unloading the 
        /// application. Partial since the _loadDataThread may not be present
        /// </summary>
        public void AbortThreads()
        {
            // Only a started thread that is still running is aborted. With no load in progress
            // this does nothing.
            if (_loadDataThread != null && _loadDataThread.IsAlive)
            {
                _loadDataThread.Abort();
            }
        }

        /// <summary>
        /// Loads all CALVEFEN tables into memory and builds the state and city lists
        /// </summary>
        public void LoadDataTables()
        {
            // tables are not loaded until explicitly done inside the while-switch state machine
            // if the tables are not valid then there is no point in trying to load them.            
            if (CALVEFENFileManager.isMediaAvailable)
            {
                // With no primary key, Merge appends rows and adds any column the target lacks.
                // The combined table therefore holds the union of all four layouts, and each row
                // carries DBNull in columns that only other sources have. Columns that share a
                // name must have the same type in every site class; Freq, Lat and Lon are decimal
                // in all four.
                try
                {
                    // add Radio Data
                    _CALVEFENData.Merge(loadAFMdata(CALVEFENTableName.GMF) ?? new DataTable(), preserveChanges: true);
                    // add AM Data
                    _CALVEFENData.Merge(loadAFMdata(CALVEFENTableName.AM) ?? new DataTable(), preserveChanges: true);
                    // add FM Data
                    _CALVEFENData.Merge(loadAFMdata(CALVEFENTableName.FM) ?? new DataTable(), preserveChanges: true);
                    // add TV Data
                    _CALVEFENData.Merge(loadAFMdata(CALVEFENTableName.TV) ?? new DataTable(), preserveChanges: true);
                    CALVEFENDataConnectionProgress(this, new CALVEFENDataConnectionProgressEventArgs("All tables loaded into memory.", false));

                    // CALVEFEN Site Count looping
                    foreach (var state in  _CALVEFENData.Rows.Cast<DataRow>()
                                                       .Select(dr => (string)dr["State"])
                                                       .Distinct()
                                                       .OrderBy(state =>state) )
                    {
                                // Get states
                                if(state != "")
                                {
                                    // Rows with an empty State, which includes every AM row, add
                                    // no state and no cities.
                                    _calvefenDataSet.StatesRegions.AddStatesRegionsRow(state);
                                    int index = _calvefenDataSet.StatesRegions.Rows.Count -1;
                                    // The row just added is the last one in StatesRegions, and it
                                    // becomes the parent of the cities added below.
                                    CALVEFENDataSet.StatesRegionsRow statesRegionsRow = (CALVEFENDataSet.StatesRegionsRow)_calvefenDataSet.StatesRegions.Rows[index];
                                    
                                    // Get cities
                                    var cities = _CALVEFENData.Rows.Cast<DataRow>()
                                                                        .Where(dr => dr.Field<string>("State") == state)
                                                                        .Select(dr => dr.Field<string>("City"))
                                                                        .Distinct()
                                                                        .OrderBy(city => city);

                                    // Set count per city
                                    foreach(var city in cities)
                                    {
                                        // Each state rescans every row for its cities, so a city
                                        // name appears once under each state it occurs in.
                                        _calvefenDataSet.Cities.AddCitiesRow(city, statesRegionsRow);
                                    }
                            
                                }
                                
                    }

                    // notify the subscribers that we are done loading the local data files
                    _tablesloaded = true;
                    // Every path, including the catch and the missing-media branch, must Set
                    // WaitForDataLoad, since loadData waits on it with no timeout.
                    WaitForDataLoad.Set();
                }
                catch (Exception ex)
                {
                    // failure to load the data files leaves the tables unloaded, and Connect
                    // reports that no database was loaded.
                    _tablesloaded = false;
                    isLocalDatabaseLoaded = false;
                    // Catch blocks also run for a ThreadAbortException raised by AbortThreads, so
                    // an abort inside the try still releases loadData.
                    WaitForDataLoad.Set();
                }
            }
            else
            {
                // With no media nothing is loaded and _CALVEFENData stays without rows.
                WaitForDataLoad.Set();
            }
        }

        private DataTable loadAFMdata(CALVEFENTableName tableName)
        {
            FileHelperEngine engine;
            DataTable result = new DataTable();
            // The initial type only satisfies definite assignment, since each CALVEFENTableName member
            // is matched below. A new member without its own branch would be read as AmSite.
            Type dataclass = typeof(AmSite); // initialize to avoid errors
            if (tableName == CALVEFENTableName.AM)
            {
                dataclass = typeof(AmSite);
            }
            if (tableName == CALVEFENTableName.FM)
            {
                dataclass = typeof(FMSite);
            }
            if (tableName == CALVEFENTableName.TV)
            {
                dataclass = typeof(TVSite);
            }
            if (tableName == CALVEFENTableName.GMF)
            {
                dataclass = typeof(RadioSite);
            }
            // The path is a plain concatenation, so _LocalDBPath needs its trailing backslash; for
            // GMF this reads the path followed by "GMFAll.dat".
            if (File.Exists(_LocalDBPath + GetTableNamefromEnum(tableName)))
            {
                engine = new FileHelperEngine(dataclass);
                // SaveAndContinue skips a bad line and records it instead of throwing, so one
                // malformed line does not lose the whole table.
                engine.ErrorManager.ErrorMode = ErrorMode.SaveAndContinue;
                result = engine.ReadFileAsDT(_LocalDBPath + GetTableNamefromEnum(tableName));

                if (engine.ErrorManager.HasErrors)
                {
                    // The relative name puts errors.out in the current working directory, and
                    // LoadErrors reads the same file back.
                    engine.ErrorManager.SaveErrors("errors.out");
                }
                // isLocalDatabaseLoaded is set true as soon as any one table is read, even if
                // other files are missing.
                if (result != null)
                {
                    result.Columns.Add("Source");
                    if (tableName == CALVEFENTableName.AM)
                    {
                        // AM files carry no City, State or STC, so these columns are added and
                        // filled with empty strings. The state list reads State with a (string)
                        // cast, which would fail on DBNull, and it skips the empty value.
                        result.Columns.Add("City");
                        result.Columns.Add("State");
                        result.Columns.Add("STC");
                        result.Columns["Freq"].ReadOnly = false;
                        foreach (DataRow row in result.AsEnumerable())
                        {
                            row["City"] = "";
                            row["State"] = "";
                            row["STC"] = "";
                            // AM frequencies are read in kHz; every other table is in MHz.
                            row["Freq"] = (decimal)row["Freq"] / 1000;
                        }
                    }
                    foreach (DataRow row in result.AsEnumerable())
                    {
                        // Source holds the enum name ("GMF", "AM", "FM" or "TV"), so merged rows
                        // can be told apart by origin.
                        row["Source"] = tableName.ToString();
                        // Freq is rewritten below for GMF rows, so the column must be writable.
                        result.Columns["Freq"].ReadOnly = false;
                        if (tableName == CALVEFENTableName.GMF)
                        {
                            decimal mult = (decimal)row["freqMultiplier"];
                            decimal freq = (decimal)row["Freq"];
                            // A multiplier of 1 divides Freq by 1000, so 146520 becomes 146.52.
                            // Any other value keeps Freq as read, including the 2 that a blank
                            // multiplier field becomes.
                            if (mult == 1)
                            {
                                row["Freq"] = freq / 1000;
                            }
                            else
                            {
                                row["Freq"] = freq;
                            }
                        }
                    }
                    // set the flag that the local database is loaded into memory
                    isLocalDatabaseLoaded = true;
                    CALVEFENDataConnectionProgress(this, new CALVEFENDataConnectionProgressEventArgs(GetTableNamefromEnum(tableName) + " table loaded into memory.", false));
                }
            }
            else
            {
                // A missing file yields null rather than an empty table.
                result = null;

            }
            return result;

        }

        /// <summary>
        /// This reads back the errors.out file written during loading and prints the line number,
        /// record text and exception for each entry.
        /// </summary>
        private void LoadErrors()
        {
            // Load the errors.out file in to an array of ErrorInfo 
            // (this is a simple class with the fields that encapsulate the information).
            ErrorInfo[] errors = ErrorManager.LoadErrors("errors.out");

            foreach (ErrorInfo err in errors)
            {
                Console.WriteLine();
                Console.WriteLine("Error on Line number: {0}", err.LineNumber);
                Console.WriteLine("Record causing the problem: {0}", err.RecordString);
                Console.WriteLine("Complete exception information: {0}", err.ExceptionInfo.ToString());
            }
        }
        #endregion
    }
} // end namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
