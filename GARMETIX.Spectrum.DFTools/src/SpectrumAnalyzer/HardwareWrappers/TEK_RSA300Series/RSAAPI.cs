/*
 * Declares Cdecl P/Invoke entry points into the native RSA_API.dll and adds a few managed helpers
 * on top of them. The helpers share static state: Search resets everything through Init, asks the
 * native DEVICE_Search for attached instruments, and decodes the fixed-width character buffers it
 * fills into RSADeviceInfo records published through RSADevices. GetErrorString turns a
 * ReturnStatus into text by reading a native ANSI string pointer. ErrorCheck turns any non-noError
 * status into an RSA_APIException using that text. Each call to Search discards the results of the
 * previous call before new ones are published.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series
{
    /// <summary>
    /// Static holder with no instance state, so the flags and device list below are shared across
    /// the whole process and every caller sees the same values.
    /// </summary>
    public static class RSAAPI
    {
        #region DLL imports

        /// <summary>
        /// Buffer sizes that must match what DEVICE_Search expects for its fixed-width arrays. They
        /// are cast to int wherever they size an array or bound a loop.
        /// </summary>
        private enum rsaConstants
        {
            /// <summary>
            /// Number of entries allocated in the deviceIDs array passed to c_Search.
            /// </summary>
            DEVSRCH_MAX_NUM_DEVICES = 20,
            /// <summary>
            /// Column count of the serial-number buffer. It is the width of each row, so it decides
            /// where device i's serial starts in the row-major block the native side fills.
            /// </summary>
            DEVSRCH_SERIAL_MAX_STRLEN = 100,
            /// <summary>
            /// Column count of the device-type buffer. It also limits how many characters of each
            /// type row the inner loop in Search reads.
            /// </summary>
            DEVSRCH_TYPE_MAX_STRLEN = 20,
        }

        //RSA Equipment setup
        //DEVICE_API ReturnStatus DEVICE_GetAPIVersion(char* apiVersion);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_GetAPIVersion", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GetAPIVersion(IntPtr apiver);

        //DEVICE_API ReturnStatus DEVICE_Search(int* numDevicesFound, int deviceIDs[MAX_NUM_DEVICES], char serialNumbers[MAX_NUM_DEVICES][SERIAL_NUMBER_MAX_STRLEN], char deviceTypes[MAX_NUM_DEVICES][DEVICE_TYPE_MAX_STRLEN]);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_Search", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_Search(ref int numDevicesFound,
            int[] searchIDs,
            [In, Out] char[,] serialID,
            [In, Out] char[,] deviceType);

        //DEVICE_API ReturnStatus DEVICE_Connect(int deviceID);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_Connect", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_Connect(int deviceID);

        //DEVICE_API ReturnStatus DEVICE_Disconnect(void);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_Disconnect", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_Disconnect();

        //DEVICE_API ReturnStatus DEVICE_Reset(int deviceID);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_Reset", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_ResetDevice(int deviceID);

        //DEVICE_API ReturnStatus DEVICE_GetErrorString(ReturnStatus status, char* error, int maxStringLength);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_GetErrorString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr c_GetErrorString(ReturnStatus status);

        //DEVICE_API ReturnStatus DEVICE_GetNomenclature(char* nomenclature);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_GetNomenclature", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GetDeviceNomenclature(IntPtr nomenclature);

        //DEVICE_API ReturnStatus DEVICE_GetSerialNumber(char* serialNumber);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_GetSerialNumber", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GetDeviceSerialNumber(IntPtr sn);

        //DEVICE_API ReturnStatus DEVICE_GetFWVersion(char* firmwareVersion);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_GetFWVersion", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GetFirmwareVersion(IntPtr fmwr);

        //DEVICE_API ReturnStatus DEVICE_GetHWVersion(char* hardwareVersion);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_GetHWVersion", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GetHWVersion(IntPtr hw);

        //DEVICE_API ReturnStatus DEVICE_GetFPGAVersion(char* fpgaVersion);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_GetFPGAVersion", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GetFPGAVersion(IntPtr fpga);

        //DEVICE_API ReturnStatus DEVICE_PrepareForRun(void);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_PrepareForRun", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_DEVICE_PrepareForRun();

        //DEVICE_API ReturnStatus DEVICE_Run(void);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_Run", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_Run();

        //DEVICE_API ReturnStatus DEVICE_Stop(void);
        [DllImport("RSA_API.dll", EntryPoint = "DEVICE_Stop", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_Stop();

        //IQBLK API Function Prototypes
        [DllImport("RSA_API.dll", EntryPoint = "IQBLK_SetIQBandwidth", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SetIQBandwidth(double iqbw);

        //DEVICE_API ReturnStatus IQBLK_SetIQRecordLength(int iqrl);
        [DllImport("RSA_API.dll", EntryPoint = "IQBLK_SetIQRecordLength", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SetIQRecordLength(int iqrl);

        //DEVICE_API ReturnStatus IQBLK_WaitForIQDataReady(int timeoutms, bool* ready);
        [DllImport("RSA_API.dll", EntryPoint = "IQBLK_WaitForIQDataReady", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_WaitForIQDataReady(int timeoutms, IntPtr ready);

        //DEVICE_API ReturnStatus IQBLK_GetIQData(float* iqData, int* outLength, int reqLength);
        [DllImport("RSA_API.dll", EntryPoint = "IQBLK_GetIQData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GetIQData(float[] _iqDataReadArray, ref int outLength, int reqLength);

        //TRIGGER_API ReturnStatus TRIGGER_ForceTrigger(void);
        [DllImport("RSA_API.dll", EntryPoint = "TRIG_ForceTrigger", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_TRIGGER_ForceTrigger();

        //TRIGGER_API ReturnStatus TRIGGER_SetTriggerMode(TriggerModes mode);
        [DllImport("RSA_API.dll", EntryPoint = "TRIG_SetTriggerMode", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_TRIGGER_SetTriggerMode(TriggerModes mode);

        //TRIGGER_API ReturnStatus TRIGGER_SetTriggerPositionPercent(double trigPosPercent);
        [DllImport("RSA_API.dll", EntryPoint = "TRIG_SetTriggerPositionPercent", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_TRIGGER_SetTriggerPositionPercent(double trigPosPercent);

        //TRIGGER_API ReturnStatus TRIGGER_GetTriggerMode(TriggerModes* mode);
        [DllImport("RSA_API.dll", EntryPoint = "TRIG_GetTriggerMode", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_TRIGGER_GetTriggerMode(ref TriggerModes mode);

        //SPECTRUM_API ReturnStatus SPECTRUM_GetLimits(Spectrum_Limits *limits);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_GetLimits", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_GetLimits(ref Spectrum_Limits limits);

        //SPECTRUM_API ReturnStatus SPECTRUM_SetSettings(Spectrum_Settings settings);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_SetSettings", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_SetSettings(Spectrum_Settings settings);

        //SPECTRUM_API ReturnStatus SPECTRUM_GetSettings(Spectrum_Settings *settings);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_GetSettings", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_GetSettings(IntPtr settings);

        //SPECTRUM_API ReturnStatus SPECTRUM_SetTraceType(Spectrum_Traces trace, bool enable, Spectrum_Detectors detector);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_SetTraceType", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_SetTraceType(SpectrumTraces trace, bool enable, SpectrumDetectors detector);

        //SPECTRUM_API ReturnStatus SPECTRUM_GetTraceType(Spectrum_Traces trace, bool* enable, Spectrum_Detectors* detector);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_GetTraceType", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_GetTraceType(SpectrumTraces trace, ref bool enable, ref SpectrumDetectors detector);

        //SPECTRUM_API ReturnStatus SPECTRUM_SetEnable(bool enable);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_SetEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_SetEnable(bool enable);

        //SPECTRUM_API ReturnStatus SPECTRUM_GetEnable(bool* enable);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_GetEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_GetEnable(ref bool enable);

        //SPECTRUM_API ReturnStatus SPECTRUM_GetTrace(Spectrum_Traces trace, int maxTracePoints, float* traceData, int* outTracePoints);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_GetTrace", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_GetTrace(SpectrumTraces trace, int maxTracePoints, float[] traceData, ref int outTracePoints);

        //SPECTRUM_API ReturnStatus SPECTRUM_GetTraceInfo(Spectrum_TraceInfo* traceInfo);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_GetTraceInfo", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_GetTraceInfo(ref Spectrum_TraceInfo traceInfo);

        //SPECTRUM_API ReturnStatus SPECTRUM_AcquireTrace();
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_AcquireTrace", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_AcquireTrace();

        //SPECTRUM_API ReturnStatus SPECTRUM_WaitForTraceReady(int timeoutms, bool* ready);
        [DllImport("RSA_API.dll", EntryPoint = "SPECTRUM_WaitForTraceReady", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SPECTRUM_WaitForTraceReady(int timeoutms, ref bool ready);

        //AMPLITUDE_API ReturnStatus AMPLITUDE_GetReferenceLevel(double* rl);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_GetReferenceLevel", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_AMPLITUDE_GetReferenceLevel(ref double rl);

        //AMPLITUDE_API ReturnStatus AMPLITUDE_SetReferenceLevel(double rl);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_SetReferenceLevel", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_AMPLITUDE_SetReferenceLevel(double rl);

        //CONFIG_API ReturnStatus CONFIG_GetMaxCenterFreq(double* maxCenterfreq);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_GetMaxCenterFreq", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_GetMaxCenterFreq(ref double maxCenterfreq);

        //CONFIG_API ReturnStatus CONFIG_GetMinCenterFreq(double* minCenterfreq);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_GetMinCenterFreq", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_GetMinCenterFreq(ref double minCenterfreq);

        //CONFIG_API ReturnStatus CONFIG_GetCenterFreq(double* freq);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_GetCenterFreq", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_GetCenterFreq(ref double freq);

        //CONFIG_API ReturnStatus CONFIG_SetCenterFreq(double freq);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_SetCenterFreq", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_SetCenterFreq(double freq);

        //CONFIG_API ReturnStatus CONFIG_GetRFPreampEnable(bool* enable);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_GetRFPreampEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_GetRFPreampEnable(ref bool enable);

        //CONFIG_API ReturnStatus CONFIG_SetRFPreampEnable(bool enable);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_SetRFPreampEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_SetRFPreampEnable(bool enable);

        //CONFIG_API ReturnStatus CONFIG_GetAutoAttenuationEnable(bool* enable);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_GetAutoAttenuationEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_GetAutoAttenuationEnable(ref bool enable);

        //CONFIG_API ReturnStatus CONFIG_SetAutoAttenuationEnable(bool enable);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_SetAutoAttenuationEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_SetAutoAttenuationEnable(bool enable);

        //CONFIG_API ReturnStatus CONFIG_GetRFAttenuator(double* value);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_GetRFAttenuator", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_GetRFAttenuator(ref double value);

        //CONFIG_API ReturnStatus CONFIG_SetRFAttenuator(double rl);
        [DllImport("RSA_API.dll", EntryPoint = "CONFIG_SetRFAttenuator", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_CONFIG_SetRFAttenuator(double value);

        //ALIGN_API ReturnStatus ALIGN_GetWarmupStatus(bool* warmedup);
        [DllImport("RSA_API.dll", EntryPoint = "ALIGN_GetWarmupStatus", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_ALIGN_GetWarmupStatus(ref bool warmedup);

        //ALIGN_API ReturnStatus ALIGN_RunAlignment(void);
        [DllImport("RSA_API.dll", EntryPoint = "ALIGN_RunAlignment", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_RunAlignment();

        //ALIGN_API ReturnStatus ALIGN_IsAlignmentNeeded(bool* needed);
        [DllImport("RSA_API.dll", EntryPoint = "ALIGN_GetAlignmentNeeded", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_IsAlignmentNeeded(ref bool needed);

        //REFTIME_API ReturnStatus REFTIME_GetTimeFromTimestamp(unsigned long long timestampTick, long long* timeSecUtc, unsigned long long* timeNsecUtc);
        [DllImport("RSA_API.dll", EntryPoint = "REFTIME_GetTimeFromTimestamp", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_REFTIME_GetTimeFromTimestamp(ulong timestampTick, ref Int64 timeSecUtc, ref UInt64 timeNsecUtc);

        //GNSS_API ReturnStatus GNSS_ClearNavMessageData();
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_ClearNavMessageData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_ClearNavMessageData();

        //GNSS_API ReturnStatus GNSS_Get1PPSTimestamp(bool *isValid, unsigned long long *timestamp1PPS);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_Get1PPSTimestamp", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_Get1PPSTimestamp(ref bool isValid, ref ulong timestamp1PPS);

        //GNSS_API ReturnStatus GNSS_GetAntennaPower(bool* powered); 
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_GetAntennaPower", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_GetAntennaPower(ref bool powered);

        //GNSS_API ReturnStatus GNSS_GetEnable(bool* enable);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_GetEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_GetEnable(ref bool enable);

        //GNSS_API ReturnStatus GNSS_GetHwInstalled(bool* installed); 
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_GetHwInstalled", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_GetHwInstalled(ref bool installed);

        //GNSS_API ReturnStatus GNSS_GetNavMessageData(int *msgLen, char* *message);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_GetNavMessageData", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_GetNavMessageData(ref int msgLen, ref IntPtr message);

        //GNSS_API ReturnStatus GNSS_GetSatSystem(GNSS_SATSYS* satSystem);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_GetSatSystem", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_GetSatSystem(ref GNSS_SATSYS satSystem);

        //GNSS_API ReturnStatus GNSS_GetStatusRxLock(bool *locked);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_GetStatusRxLock", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_GetStatusRxLock(ref bool locked);

        //GNSS_API ReturnStatus GNSS_SetAntennaPower(bool powered);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_SetAntennaPower", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_SetAntennaPower(bool powered);

        //GNSS_API ReturnStatus GNSS_SetEnable(bool enable);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_SetEnable", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_SetEnable(bool enable);

        //GNSS_API ReturnStatus GNSS_SetSatSystem(GNSS_SATSYS satSystem);
        [DllImport("RSA_API.dll", EntryPoint = "GNSS_SetSatSystem", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern ReturnStatus c_GNSS_SetSatSystem(GNSS_SATSYS satSystem);

        #endregion

        #region CSHARP SPECIFIC WRAPPERS

        /// <summary>
        /// Set to true by Search when the native count is above zero, and set back to false by Init
        /// at the start of every Search.
        /// </summary>
        public static bool DevicePresent = false;
        /// <summary>
        /// Init sets this to false on each Search.
        /// </summary>
        public static bool DirectorySet = false;

        /// <summary>
        /// Stays null until Search has run once, because Init is only called from Search. After
        /// that it is replaced by a fresh list on every Search, so holding an old reference does
        /// not show new results.
        /// </summary>
        public static List<RSADeviceInfo> RSADevices { get; private set; }

        /// <summary>
        /// Null until Init runs. It is assigned only inside Init.
        /// </summary>
        public static string libPath;

        /// <summary>
        /// Sets the library path and resets the device list and state flags.
        /// </summary>
        private static void Init()
        {
            // Fixed directory for the 32-bit native libraries. It is written on every Init call,
            // so any value assigned from outside is overwritten the next time Search runs.
            libPath = @"C:\Tektronix\RSA_API\lib\x86";

            // Publishes an empty list right away, so readers during the search see no devices
            // rather than the previous results.
            RSADevices = new List<RSADeviceInfo>();
            DevicePresent = false;
            DirectorySet = false;
        }

        public static void Search()
        {
            // Passed by ref, so DEVICE_Search writes the number of devices found here. It starts
            // at zero, so a call that writes nothing leaves the result loop below skipped.
            int nRSADevices = 0;

            // One device ID per slot, and index i lines up with row i of the two character buffers
            // below.
            int[] deviceIDs = new int[(int)rsaConstants.DEVSRCH_MAX_NUM_DEVICES];

            // Row i holds device i's serial as a fixed-width character run. New arrays are
            // zero-filled, so any unused tail of a row stays '\0'.
            char[,] serialNumbers = new char[255, (int)rsaConstants.DEVSRCH_SERIAL_MAX_STRLEN];

            // Same layout as serialNumbers, but each row is DEVSRCH_TYPE_MAX_STRLEN characters
            // wide.
            char[,] deviceTypes = new char[255, (int)rsaConstants.DEVSRCH_TYPE_MAX_STRLEN];

            // Resets the shared state before the search, so a failure further down cannot leave
            // stale devices listed.
            Init();

            // Results are collected locally and copied into RSADevices only in the finally block,
            // so RSADevices is assigned once per search.
            List<RSADeviceInfo> tmpRSAList = new List<RSADeviceInfo>();

            try
            {
                // The native call fills the count, the IDs and both character blocks in place.
                // Whether any devices are listed then depends only on the count it writes back.
                c_Search(ref nRSADevices, deviceIDs, serialNumbers, deviceTypes);

                // With a count of zero (or less), DevicePresent stays false and RSADevices ends up
                // empty.
                if (nRSADevices > 0)
                {
                    DevicePresent = true;

                    // Walks one row per reported device, using the same index into deviceIDs and
                    // into both character buffers.
                    for (int i = 0; i < nRSADevices; i++)
                    {
                        // Collects the serial characters of row i.
                        StringBuilder sb = new StringBuilder();
                        // Collects the device-type characters of row i.
                        StringBuilder sb2 = new StringBuilder();

                        // One pass over the wider serial width reads both buffers. The type buffer
                        // is only read while j is below its own smaller width.
                        for (int j = 0; j < (int)rsaConstants.DEVSRCH_SERIAL_MAX_STRLEN; j++)
                        {
                            // A single char's ToString is always one character long, so every
                            // element, including '\0' padding, is appended here. The padding is
                            // stripped later by TrimEnd.
                            string s = serialNumbers[i, j].ToString();
                            if (!string.IsNullOrEmpty(s))
                            {
                                sb.Append(s);
                            }

                            // Keeps j within the type row's column count, since the loop runs up
                            // to the serial width.
                            if (j < (int)rsaConstants.DEVSRCH_TYPE_MAX_STRLEN)
                            {
                                // Reads the type character at the same position. As with the
                                // serial, '\0' padding is appended and removed later.
                                string s2 = deviceTypes[i, j].ToString();
                                if (!string.IsNullOrEmpty(s2))
                                {
                                    sb2.Append(s2);
                                }
                            }
                        }

                        // TrimEnd('\0') drops only the trailing zero padding. For example, a
                        // serial row holding 'A','B' followed by 98 '\0' characters builds a
                        // 100-character string, which becomes "AB". A '\0' in the middle of a row
                        // would stay in the string.
                        tmpRSAList.Add(new RSADeviceInfo(deviceIDs[i], sb.ToString().TrimEnd('\0'), sb2.ToString().TrimEnd('\0')));
                    }
                }
            }
            catch
            {
                // Any exception, including a failure to load or call the native library, leaves
                // the search with no devices instead of passing the exception to the caller.
                tmpRSAList = new List<RSADeviceInfo>();
            }
            finally
            {
                // Runs on both the success and the failure path. ToList stores a separate list
                // instance in RSADevices, so later changes to the local list do not affect it.
                RSADevices = tmpRSAList.ToList();
            }
        }

        /// <summary>
        /// Translates a status code into the message text the native library supplies for it.
        /// </summary>
        public static string GetErrorString(ReturnStatus error)
        {
            string sReturn = String.Empty;

            // The native function returns a pointer to a null-terminated string, which is read as
            // ANSI text. The pointer is not freed here, so the memory stays owned by the native
            // side. PtrToStringAnsi returns null if the pointer is zero.
            sReturn = Marshal.PtrToStringAnsi(c_GetErrorString(error));

            return sReturn;
        }

        /// <summary>
        /// Accepts the ReturnStatus returned by any c_ import. It returns silently on noError and
        /// throws on every other value.
        /// </summary>
        public static void ErrorCheck(ReturnStatus status)
        {
            if (status != ReturnStatus.noError)
            {
                // The message is looked up only on failure, so successful calls never make the
                // extra native call.
                string serror = GetErrorString(status);

                // The exception text is the fixed prefix followed by the native message. If the
                // lookup returned null, the concatenation leaves just the prefix.
                throw new RSA_APIException("RSA API Error - " + serror);
            }
        }
        #endregion
    }

}
