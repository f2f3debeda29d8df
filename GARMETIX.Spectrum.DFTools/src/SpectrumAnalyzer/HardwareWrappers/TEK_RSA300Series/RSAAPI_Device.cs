/*
 * Wraps one RSA300-series instrument, turning each native RSAAPI call into a method whose status
 * code is passed through RSAAPI.ErrorCheck and whose out-parameters become return values or
 * managed structures. Construction only records the device's ID. Connect opens the device and then
 * fills the public identity strings, so these stay empty until it completes. Spectrum methods set
 * the trace type and settings, SPECTRUM_GetTrace starts an acquisition and reads one trace, and
 * SPECTRUM_GetTraceInfo also refreshes SweepStatus from the acquisition flags. Native strings and
 * structures are read through temporary unmanaged buffers that are freed after copying.
 */
using System;
using System.Linq;
using System.Text;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series
{
    // A wrapper class object for each instrument interactions
    public class RSAAPI_Device : IDisposable
    {
        /// <summary>
        /// Native device index; the constructor replaces the -1 default with RSADeviceInfo.ID, and
        /// the value is then passed to the connect and reset calls.
        /// </summary>
        private int deviceID = -1;

        /// <summary>
        /// Identity strings start empty and are filled only by Connect, in the order the native
        /// queries are issued there.
        /// </summary>
        public string APIVersion = String.Empty;
        public string DeviceName = String.Empty;
        public string FirmwareVersion = String.Empty;
        public string SerialNumber = String.Empty;
        public string FPGAVersion = String.Empty;
        public string HardwareVersion = String.Empty;
        public RSADeviceInfo Device { get; set; }
        /// <summary>
        /// Decoded acquisition flags, assigned only by SPECTRUM_GetTraceInfo.
        /// </summary>
        public AcqDataStatus SweepStatus { get; private set; }

        /// <summary>
        /// Only stores the ID and info; no native call happens until Connect.
        /// </summary>
        public RSAAPI_Device(RSADeviceInfo device)
        {
            deviceID = device.ID;
            Device = device;
        }

        #region API Calls

        // Instrument Connection
        public void Connect()
        {
            // Opens the device selected by deviceID. The identity queries run only after this call
            // returns, so if ErrorCheck throws here the identity fields keep their previous
            // values.
            RSAAPI.ErrorCheck(RSAAPI.c_Connect(deviceID));

            APIVersion = GetAPIVersion();
            SerialNumber = GetDeviceSerialNumber();
            DeviceName = GetDeviceNomenclature();
            HardwareVersion = GetHWVersion();
            FirmwareVersion = GetFirmwareVersion();
            FPGAVersion = GetFPGAVersion();
        }

        public void Disconnect()
        {
            // Unlike Connect and Reset, passes no deviceID to the native call.
            RSAAPI.ErrorCheck(RSAAPI.c_Disconnect());
        }

        public void Reset()
        {
            try
            {
                RSAAPI.ErrorCheck(RSAAPI.c_ResetDevice(deviceID));
            }
            catch (Exception ex)
            {
                throw new OutOfMemoryException(ex.Message);
            }
        }


        // Radio Calls
        public double GetMaxCenterFrequency()
        {
            double maxCF = 0;
            // Each getter starts from a zero or false default that the native call overwrites
            // through ref, and returns the value only after ErrorCheck has examined the status.
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_GetMaxCenterFreq(ref maxCF));
            return maxCF;
        }

        public double GetMinCenterFrequency()
        {
            double minCF = 0;
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_GetMinCenterFreq(ref minCF));
            return minCF;
        }

        public double GetCenterFreq()
        {
            double cf = 0;
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_GetCenterFreq(ref cf));
            return cf;
        }

        public void SetCenterFreq(double cf)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_SetCenterFreq(cf));
        }


        // Amplitude Calls
        public double AMPLITUDE_GetReferenceLevel()
        {
            double reflevel = 0;
            RSAAPI.ErrorCheck(RSAAPI.c_AMPLITUDE_GetReferenceLevel(ref reflevel));
            return reflevel;
        }

        public void AMPLITUDE_SetReferenceLevel(double refLevel)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_AMPLITUDE_SetReferenceLevel(refLevel));
        }

        /// <summary>
        /// Getters of this form return through the caller's ref argument instead of a return value,
        /// so the caller's variable is overwritten in place.
        /// </summary>
        public void AMPLITUDE_GetRFPreAmpEnable(ref bool enable)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_GetRFPreampEnable(ref enable));
        }

        public void AMPLITUDE_SetRFPreAmpEnable(bool enable)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_SetRFPreampEnable(enable));
        }

        public void AMPLITUDE_SetAutoAttenuationEnable(bool enable)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_SetAutoAttenuationEnable(enable));
        }

        public void AMPLITUDE_GetAutoAttenuationEnable(ref bool enable)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_GetAutoAttenuationEnable(ref enable));
        }

        public void AMPLITUDE_GetRFAttenuator(ref double atten)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_GetRFAttenuator(ref atten));
        }

        public void AMPLITUDE_SetRFAttenuator(double atten)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_CONFIG_SetRFAttenuator(atten));
        }


        // IQ Block Calls
        private void SetIQBandwidth(double iqBandwidth)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_SetIQBandwidth(iqBandwidth));
        }

        public void RunAlignment()
        {
            // Alignment runs only when the instrument reports it is needed, so repeated calls cost
            // one status query each when no alignment is due.
            if (IsAlignmentNeeded())
            {
                RSAAPI.ErrorCheck(RSAAPI.c_RunAlignment());
            }
        }


        // Spectrum Calls
        public Spectrum_Limits Spectrum_GetLimits()
        {
            // The limits struct is created empty and filled by reference by the native call.
            Spectrum_Limits sl = new Spectrum_Limits();
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_GetLimits(ref sl));
            return sl;
        }

        public void SPECTRUM_SetEnable(bool enable)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_SetEnable(enable));
        }

        public bool SPECTRUM_GetEnable()
        {
            bool enable = false;
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_GetEnable(ref enable));
            return enable;
        }

        public void SPECTRUM_SetSettings(Spectrum_Settings settings)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_SetSettings(settings));
        }

        public void SPECTRUM_GetSettings(ref Spectrum_Settings settings)
        {
            // Reserves an unmanaged block exactly the size of the marshaled Spectrum_Settings for
            // the native call to fill.
            IntPtr settingsPtr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Spectrum_Settings)));
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_GetSettings(settingsPtr));
            // Copies the filled block into a new managed struct assigned to the caller's ref
            // argument, after which the unmanaged block is released.
            settings = (Spectrum_Settings)System.Runtime.InteropServices.Marshal.PtrToStructure(settingsPtr, typeof(Spectrum_Settings));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(settingsPtr);
        }

        public bool SPECTRUM_WaitForIQDataReady(int timeoutMsec)
        {
            IntPtr ready = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(int)));
            RSAAPI.ErrorCheck(RSAAPI.c_WaitForIQDataReady(timeoutMsec, ready));
            bool _ready = (bool)System.Runtime.InteropServices.Marshal.PtrToStructure(ready, typeof(bool));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ready);
            return _ready;
        }

        public bool SPECTRUM_WaitForTraceReady(int timeoutMsec)
        {
            bool ready = false;
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_WaitForTraceReady(timeoutMsec, ref ready));
            return ready;
        }

        public void SPECTRUM_GetTraceType(SpectrumTraces trace, ref SpectrumDetectors sd)
        {
            bool enabled = false;
            // The native call also reports whether the trace is enabled, but that flag stays local
            // and is discarded; only the detector reaches the caller.
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_GetTraceType(trace, ref enabled, ref sd));
        }

        public void SPECTRUM_SetTraceType(SpectrumTraces trace, SpectrumDetectors sd)
        {
            // Always passes true, so setting a detector also enables that trace.
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_SetTraceType(trace, true, sd));
        }

        public float[] SPECTRUM_GetTrace(SpectrumTraces trace, int maxTracePoints, ref int outTracePoints, int sweeprate)
        {
            // Allocated at the requested maximum size. If no trace becomes ready, the caller gets
            // this all-zero array and outTracePoints is left unchanged.
            float[] outTraces = new float[maxTracePoints];
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_AcquireTrace());
            // Waits up to twice sweeprate milliseconds after starting the acquisition, e.g.
            // sweeprate 500 gives a 1000 ms timeout, and reads the trace only when it is reported
            // ready.
            if (SPECTRUM_WaitForTraceReady(sweeprate * 2))
            {
                // Fills outTraces with at most maxTracePoints values and writes the count actually
                // returned to outTracePoints.
                RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_GetTrace(trace, maxTracePoints, outTraces, ref outTracePoints));
            }

            return outTraces;
        }

        public Spectrum_TraceInfo SPECTRUM_GetTraceInfo()
        {
            Spectrum_TraceInfo traceInfo = new Spectrum_TraceInfo();
            RSAAPI.ErrorCheck(RSAAPI.c_SPECTRUM_GetTraceInfo(ref traceInfo));
            // Refreshes SweepStatus from the same trace info, so SweepStatus reflects the latest
            // call of this method.
            SweepStatus = CheckAcqDataStatus(traceInfo);
            return traceInfo;
        }

        //Trigger Calls
        public void TRIGGER_ForceTrigger()
        {
            RSAAPI.ErrorCheck(RSAAPI.c_TRIGGER_ForceTrigger());
        }

        public void TRIGGER_SetTriggerMode(TriggerModes tm)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_TRIGGER_SetTriggerMode(tm));
        }

        public TriggerModes TRIGGER_GetTriggerMode()
        {
            // FreeRun is only the initial value that the native call overwrites.
            TriggerModes tm = TriggerModes.FreeRun;
            RSAAPI.ErrorCheck(RSAAPI.c_TRIGGER_GetTriggerMode(ref tm));
            return tm;
        }

        public void TRIGGER_SetTriggerPositionPercent(double trigPosPercent)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_TRIGGER_SetTriggerPositionPercent(trigPosPercent));
        }

        // GPS Calls
        public void GNSS_ClearNavMessageData()
        {
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_ClearNavMessageData());
        }

        public ulong GNSS_Get1PPSTimestamp()
        {
            bool valid = false;
            ulong timestampInTicks = 0;
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_Get1PPSTimestamp(ref valid, ref timestampInTicks));
            // When the timestamp is not valid, 0 is returned, so callers cannot tell an invalid
            // reading from a real timestamp of zero.
            if (valid)
            {
                return timestampInTicks;
            }
            else
            {
                return 0;
            }
        }

        public bool GNSS_GetAntennaPower()
        {
            bool power = false;
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_GetAntennaPower(ref power));
            return power;
        }

        public bool GNSS_GetEnable()
        {
            bool enable = false;
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_GetEnable(ref enable));
            return enable;
        }

        public bool GNSS_GetHwInstalled()
        {
            bool hwinstalled = false;
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_GetHwInstalled(ref hwinstalled));
            return hwinstalled;
        }

        public string GNSS_GetNavMessageData()
        {
            int navMessageDataSizeInBytes = 0;
            IntPtr navMessageDataPtr = IntPtr.Zero;
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_GetNavMessageData(ref navMessageDataSizeInBytes, ref navMessageDataPtr));
            // A zero size or a null pointer yields an empty string, and nothing is copied.
            if (navMessageDataSizeInBytes == 0 || navMessageDataPtr == IntPtr.Zero)
            {
                return String.Empty;
            }
            else
            {
                byte[] messageBytes = new byte[navMessageDataSizeInBytes];
                System.Runtime.InteropServices.Marshal.Copy(navMessageDataPtr, messageBytes, 0, navMessageDataSizeInBytes);
                // The bytes are copied out of native memory and decoded as ASCII; the native
                // pointer itself is not freed here.
                return Encoding.ASCII.GetString(messageBytes);
            }
        }

        public GNSS_SATSYS GNSS_GetSatSystem()
        {
            GNSS_SATSYS ss = GNSS_SATSYS.GNSS_GPS;
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_GetSatSystem(ref ss));
            return ss;
        }

        public bool GNSS_GetStatusRxLocked()
        {
            bool isLocked = false;
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_GetStatusRxLock(ref isLocked));
            return isLocked;
        }

        public void GNSS_SetAntennaPower(bool power)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_SetAntennaPower(power));
        }

        public void GNSS_SetEnable(bool en)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_SetEnable(en));
        }

        public void GNSS_SetSatSystem(GNSS_SATSYS SSys)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_GNSS_SetSatSystem(SSys));
        }

        // Operations/Routines
        public void Run()
        {
            RSAAPI.ErrorCheck(RSAAPI.c_Run());
        }

        public void Stop()
        {
            RSAAPI.ErrorCheck(RSAAPI.c_Stop());
        }

        public void Dispose()
        {
        }
        #endregion

        // Hides the complex structure from the main UI thread
        #region Helper Functions

        private String GetAPIVersion()
        {
            // Each identity helper gives the library a 100-byte unmanaged buffer to write a
            // null-terminated ANSI string into.
            IntPtr cStringPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(100);
            RSAAPI.ErrorCheck(RSAAPI.c_GetAPIVersion(cStringPointer));
            // PtrToStringAnsi reads up to the first null byte. The buffer is then freed, so only
            // the managed copy survives.
            String Version = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cStringPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cStringPointer);
            return Version;
        }

        private string GetDeviceNomenclature()
        {
            IntPtr cStringPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(100);
            RSAAPI.ErrorCheck(RSAAPI.c_GetDeviceNomenclature(cStringPointer));
            string Nomenclature = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cStringPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cStringPointer);
            return Nomenclature;
        }

        private String GetDeviceSerialNumber()
        {
            IntPtr cStringPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(100);
            RSAAPI.ErrorCheck(RSAAPI.c_GetDeviceSerialNumber(cStringPointer));
            string serialNumber = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cStringPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cStringPointer);
            return serialNumber;
        }

        private String GetFirmwareVersion()
        {
            IntPtr cStringPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(100);
            RSAAPI.ErrorCheck(RSAAPI.c_GetFirmwareVersion(cStringPointer));
            string firmwareVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cStringPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cStringPointer);
            return firmwareVersion;
        }

        private string GetHWVersion()
        {
            IntPtr cStringPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(100);
            RSAAPI.ErrorCheck(RSAAPI.c_GetHWVersion(cStringPointer));
            string hwVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cStringPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cStringPointer);
            return hwVersion;
        }

        private string GetFPGAVersion()
        {
            IntPtr cStringPointer = System.Runtime.InteropServices.Marshal.AllocHGlobal(100);
            RSAAPI.ErrorCheck(RSAAPI.c_GetFPGAVersion(cStringPointer));
            string fpgaVersion = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(cStringPointer);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cStringPointer);
            return fpgaVersion;
        }

        private bool IsAlignmentNeeded()
        {
            // Set by the native call; the result decides whether RunAlignment performs an
            // alignment.
            bool answer = false;
            RSAAPI.ErrorCheck(RSAAPI.c_IsAlignmentNeeded(ref answer));
            return answer;
        }

        private void SetIQRecordLength(int recordLength)
        {
            RSAAPI.ErrorCheck(RSAAPI.c_SetIQRecordLength(recordLength));
        }

        private bool WaitForIQDataReady(int timeoutMsec)
        {
            IntPtr ready = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(int)));
            RSAAPI.ErrorCheck(RSAAPI.c_WaitForIQDataReady(timeoutMsec, ready));
            bool _ready = (bool)System.Runtime.InteropServices.Marshal.PtrToStructure(ready, typeof(bool));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ready);
            return _ready;
        }

        private double[] GetIQData(int startIndex, int length, ref int dataLength)
        {
            try
            {
                // Two values are kept per requested sample, so length 1024 gives dataLength 2048.
                // A length of zero returns null before any native call.
                dataLength = 2 * length;

                if (dataLength == 0)
                    return null;

                float[] retVal = new float[dataLength];

                RSAAPI.ErrorCheck(RSAAPI.c_GetIQData(retVal, ref length, length));

                // Widens each float to a double in a separate array of the same size.
                double[] data = new double[dataLength];
                for (int i = 0; i < dataLength; ++i)
                {
                    data[i] = retVal[i];
                }

                return data;
            }
            catch (OutOfMemoryException ex)
            {
                throw new OutOfMemoryException(ex.Message);
            }
        }
        #endregion

        #region Utility Functions

        private void ConvertTimestampTickToDateTime(ulong timestampTick, ref IQHeader header)
        {
            Int64 Second = 0;
            UInt64 Picosecond = 0;

            RSAAPI.ErrorCheck(RSAAPI.c_REFTIME_GetTimeFromTimestamp(timestampTick, ref Second, ref Picosecond));

            // Splits the seconds since the Unix epoch into whole days and leftover seconds so each
            // fits an int in the TimeSpan. For example, 90061 s gives 1 day and 3661 s, which is 1
            // day 01:01:01.
            int days = (int)(Second / 86400);
            int leftoverSeconds = (int)(Second - (days * 86400));
            TimeSpan secAsTimeSpan = new TimeSpan(days, 0, 0, leftoverSeconds);
            DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime dt = unixEpoch.Add(secAsTimeSpan);

            // The UTC result is converted to the local time zone before it is stored in the
            // header.
            header.acquisitionTime = dt.ToLocalTime();
            header.acquisitionTimeOffset = (double)Picosecond * 1.0e-9;
        }

        private AcqDataStatus CheckAcqDataStatus(Spectrum_TraceInfo ti)
        {
            AcqDataStatus status = new AcqDataStatus();
            // Reinterprets the raw status word as a flag set so each bit can be tested separately.
            AcqDataStatusFlags flags = (AcqDataStatusFlags)ti.AcqDataStatus;

            // Each field is true when its bit is set; a word with only the ADCOverrange bit gives
            // ADCOverrange true and every other field false.
            status.ADCDataLost = ((flags & AcqDataStatusFlags.ADCDataLost) == 0) ? false : true;
            status.ADCOverrange = ((flags & AcqDataStatusFlags.ADCOverrange) == 0) ? false : true;
            status.RefFreqUnlock = ((flags & AcqDataStatusFlags.RefFreqUnlock) == 0) ? false : true;
            status.LowSupplyVoltage = ((flags & AcqDataStatusFlags.LowSupplyVoltage) == 0) ? false : true;
            status.Lo1Unlock = ((flags & AcqDataStatusFlags.Lo1Unlock) == 0) ? false : true;
            status.Lo2Unlock = ((flags & AcqDataStatusFlags.Lo2Unlock) == 0) ? false : true;
            status.Event1PPS = ((flags & AcqDataStatusFlags.Event1PPS) == 0) ? false : true;
            status.EventTrig1 = ((flags & AcqDataStatusFlags.EventTrig1) == 0) ? false : true;
            status.EventTrig2 = ((flags & AcqDataStatusFlags.EventTrig2) == 0) ? false : true;

            return status;
        }

        #endregion
    }



}
