/*
 * Wraps one BB60 analyzer, identified by a device ID, so that each public method makes one native
 * SH_BB60 call and passes its status to SH_BB60.ErrorCheck. Connect fills the four descriptive
 * string fields. The configuration methods set center and span, level, gain, window, units and
 * detector. Run and Stop call the native initiate and abort, and GetTrace and GetTraceInfo read
 * results back. SH_DeviceInfo supplies the ID and serial number that the constructor needs.
 */
using System;
using System.Runtime.InteropServices;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_BB60
{
    public class SH_BB60_Device
    {
        #region Public properties
        public SH_DeviceInfo Device { get; set; }
        #endregion
        #region private fields
        /// <summary>
        /// Copied from the SH_DeviceInfo at construction and used for every native call. Because it
        /// is readonly, assigning a new Device later does not change which device the calls
        /// address.
        /// </summary>
        readonly int deviceID = -1;

        /// <summary>
        /// These four strings stay empty until Connect runs.
        /// </summary>
        public String APIVersion = String.Empty;
        public String DeviceName = String.Empty;
        public String FirmwareVersion = String.Empty;
        public String SerialNumber = String.Empty;
        #endregion
        #region Constructors
        public SH_BB60_Device(SH_DeviceInfo device)
        {
            this.deviceID = device.ID;
            this.Device = device;
        }
        #endregion
        #region Public methods
        /// <summary>
        /// The API version needs no device, and the serial number comes from the stored
        /// SH_DeviceInfo. The type and the firmware are queried through deviceID.
        /// </summary>
        public void Connect()
        {
            APIVersion = GetAPIVersion();
            SerialNumber = Device.SerialNumber.ToString();
            DeviceName = GetDeviceNomenclature();
            FirmwareVersion = GetFirmwareVersion();
        }

        public void Disconnect()
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbCloseDevice(this.deviceID));
        }

        public void Reset()
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbPreset(deviceID));
        }

        public void Run()
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbInitiate(deviceID, 0, 0));
        }

        public void Stop()
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbAbort(deviceID));
        }

        public void SPECTRUM_SetCenterFreqSpan(double cf, double span)
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbConfigureCenterSpan(deviceID, cf, span));
        }

        public void SPECTRUM_ConfigSweepCoupling(double rbw, double span)
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbConfigureSweepCoupling(deviceID, rbw, rbw, 0.01, 0, 0));
            return;
        }

        public void AMPLITUDE_SetReferenceLevel(double refLevel, int atten)
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbConfigureLevel(deviceID, refLevel, atten));
        }

        public void AMPLITUDE_SetGain(int gain)
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbConfigureGain(deviceID, gain));
        }

        public void SPECTRUM_ConfigWindow()
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbConfigureWindow(deviceID, 2u));
        }

        public void SPECTRUM_ConfigProcUnits()
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbConfigureProcUnits(deviceID, 0u));
        }

        public void SPECTRUM_ConfigAcquisition(uint detector)
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbConfigureAcquisition(deviceID, detector, 0));
        }

        /// <summary>
        /// The caller supplies both arrays, and they are passed straight to the native fetch along
        /// with sweepLength. Their lengths are not checked here.
        /// </summary>
        public void SPECTRUM_GetTrace(int sweepLength, float[] minTracePoints, float[] maxTracePoints)
        {
            SH_BB60.ErrorCheck(SH_BB60.c_bbFetchTrace_32f(deviceID, sweepLength, minTracePoints, maxTracePoints));
        }

        /// <summary>
        /// The native query writes span, segment start and step size into the three
        /// zero-initialised locals. The constructor takes step size before segment start, the
        /// reverse of the query's order.
        /// </summary>
        public SweepSettings SPECTRUM_GetTraceInfo()
        {
            uint usSpan = 0;
            double dblStepSize = 0;
            double dblSegmentStart = 0;

            SH_BB60.ErrorCheck(SH_BB60.c_bbQueryTraceInfo(deviceID, ref usSpan, ref dblSegmentStart, ref dblStepSize));
            return new SweepSettings(usSpan, dblStepSize, dblSegmentStart);
        }
        #endregion
        #region Private methods
        private string GetAPIVersion()
        {
            // Converts the pointer returned by the native call to a managed string as ANSI text.
            // No status code is checked on this call.
            return Marshal.PtrToStringAnsi(SH_BB60.c_bbGetAPIVersion());
        }

        /// <summary>
        /// Maps the queried type code to an enum name. 1 gives "BB60A", 2 gives "BB60C", and any
        /// other value, such as 0 or 3, gives "None".
        /// </summary>
        private string GetDeviceNomenclature()
        {
            uint type = 0;
            SH_BB60.ErrorCheck(SH_BB60.c_bbGetDeviceType(deviceID, ref type));
            switch (type)
            {
                case 1u:
                    return bbDeviceType.BB60A.ToString();
                case 2u:
                    return bbDeviceType.BB60C.ToString();
                default:
                    return bbDeviceType.None.ToString();
            }
        }

        private string GetFirmwareVersion()
        {
            int fwver = 0;
            SH_BB60.ErrorCheck(SH_BB60.c_bbGetFirmwareVersion(deviceID, ref fwver));
            // The integer is returned as a plain decimal string, for example 7 becomes "7".
            return fwver.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Pairs a device ID with its serial number. SH_BB60_Device copies the ID into its readonly
    /// field and reads the serial number in Connect.
    /// </summary>
    public class SH_DeviceInfo
    {
        #region public fields
        public int ID;
        public int SerialNumber;
        #endregion
        #region Constructors
        public SH_DeviceInfo(int devID, int devSN)
        {
            ID = devID;
            SerialNumber = devSN;
        }
        #endregion
    }
}
