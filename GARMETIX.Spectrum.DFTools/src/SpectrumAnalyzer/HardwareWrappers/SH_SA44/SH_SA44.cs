using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_SA44
{
    /// <summary>
    /// The sweep settings
    /// </summary>
    public class SweepSettings
    {
        /// <summary>
        /// Defines the SweepLength
        /// </summary>
        public int SweepLength;
        /// <summary>
        /// Defines the StartFreq
        /// </summary>
        public double StartFreq;
        /// <summary>
        /// Defines the BinSize
        /// </summary>
        public double BinSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="SweepSettings"/> class.
        /// </summary>
        public SweepSettings()
        {
            // All fields stay zero until filled from the driver. A SweepLength of 0 describes a
            // sweep with no points.
            SweepLength = 0;
            StartFreq = 0;
            BinSize = 0;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SweepSettings"/> class.
        /// </summary>
        /// <param name="sweepLength">The sweepLength<see cref="int"/></param>
        /// <param name="startFreq">The startFreq<see cref="double"/></param>
        /// <param name="binSize">The binSize<see cref="double"/></param>
        public SweepSettings(int sweepLength, double startFreq, double binSize)
        {
            // Holds the values reported by c_saQuerySweepInfo. The min and max buffers passed to
            // c_saGetSweep_32f must be at least SweepLength long. Read together, point i lies at
            // StartFreq + i × BinSize: with StartFreq 100e6 and BinSize 10e3, point 5 is at
            // 100.05e6.
            SweepLength = sweepLength;
            StartFreq = startFreq;
            BinSize = binSize;
        }
    }

    /// <summary>
    /// Defines the <see cref="SH_SA44" />
    /// </summary>
    public static class SH_SA44
    {
        /// <summary>
        /// Defines the DevicePresent
        /// </summary>
        public static bool DevicePresent = false;
        /// <summary>
        /// Defines the DirectorySet
        /// </summary>
        public static bool DirectorySet;

        /// <summary>
        /// Gets the SH_Devices
        /// </summary>
        public static List<SH_DeviceInfo> SH_Devices { get; private set; }

        /// <summary>
        /// Searches for connected devices and opens each one found.
        /// </summary>
        public static void Search()
        {
            // Reset first, so a search that opens nothing reports no device even after an earlier
            // search found one.
            DevicePresent = false;
            // Receives serial numbers from the driver. The loop reads only the first numFound
            // entries.
            int[] serialNumbers = new int[8]
            {
                0,
                0,
                0,
                0,
                0,
                0,
                0,
                0
            };
            List<SH_DeviceInfo> localList = new List<SH_DeviceInfo>();
            // Starts at -1, so if the count is never written, the loop below runs zero times.
            int numFound = -1;

            try
            {
                // Only numFound, not the returned status, decides how many entries are read.
                c_saGetSerialNumberList(serialNumbers, ref numFound);

                for (int i = 0; i < numFound; i++)
                {
                    // Placeholder handle; the driver writes the real ID on a successful open.
                    int devID = -1;
                    // A device that fails to open is skipped without error and is never listed.
                    // Each device that opens keeps its handle open. Per the driver rules,
                    // c_saCloseDevice must be called on every received ID before other programs
                    // can use that device.
                    if (c_saOpenDeviceBySerialNumber(ref devID, serialNumbers[i]) == saStatus.saNoError)
                    {
                        localList.Add(new SH_DeviceInfo(devID, serialNumbers[i]));
                        DevicePresent = true;
                    }
                }
            }
            catch
            {
                // Any exception discards the devices gathered so far, including one raised when
                // sa_api.dll cannot be loaded. The resulting list is all or nothing.
                localList.Clear();
            }
            finally
            {
                // Runs on both paths, so after any Search, SH_Devices is a list, possibly empty.
                // Before the first Search it is null.
                SH_Devices = localList;
            }
        }
        /// <summary>
        /// The GetErrorString
        /// </summary>
        /// <param name="error">The error<see cref="saStatus"/></param>
        /// <returns>The <see cref="string"/></returns>
        public static string GetErrorString(saStatus error)
        {
            // The driver returns a pointer into its own static memory. PtrToStringAnsi copies the
            // text into a managed string, and the pointer must not be freed.
            return Marshal.PtrToStringAnsi(c_saGetErrorString(error));
        }
        /// <summary>
        /// The ErrorCheck
        /// </summary>
        /// <param name="status">The status<see cref="saStatus"/></param>
        /// <exception cref="SH_Exception"></exception>
        public static void ErrorCheck(saStatus status)
        {
            // Turns every status other than saNoError into an SH_Exception carrying the driver's
            // message. Wrapper methods that route calls through here therefore never continue past
            // a failed native call.
            if (status != saStatus.saNoError)
            {
                var errorString = GetErrorString(status);
                throw new SH_Exception("SH_SA44 Error - " + errorString);
            }
        }

        #region External Functions

        #region Information Functions

        /// <summary>
        /// Returns a pointer to the error string given an error code discovered in one of the SA-API functions.
        /// The pointer points to static memory inside the library and therefore should not be freed.
        /// </summary>
        /// <param name="code"> The saStatus code from an sa command.</param>
        /// <returns> The string version of the error code.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saGetErrorString", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern IntPtr c_saGetErrorString(saStatus code);

        /// <summary>
        /// Returns a pointer to a C string of the current API's version.
        /// Note: The pointer points to static memory inside the library and therefore should not be freed.
        /// </summary>
        /// <returns> The IntPtr Value of The API Vewsion.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saGetAPIVersion", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern IntPtr c_saGetAPIVersion();

        #endregion Information Functions

        #region Open/Close Device

        /// <summary>
        /// Gets a list of serial numbers for devices currently attached to the PC.
        /// </summary>
        /// <param name="serialNumbers"> The serial number list.</param>
        /// <param name="deviceCount"> The device count.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saGetSerialNumberList", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saGetSerialNumberList(int[] serialNumbers, ref int deviceCount);

        /// <summary>
        /// Opens the device using the first detected USB device.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saOpenDevice", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saOpenDevice(ref int device);

        /// <summary>
        /// Opens the device with the specified serial number.
        /// If this function is not called, the first device found will be activated by default.
        /// Note: The device will not be considered taken until an initiate has been called.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="serialNumber"> The serial number.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saOpenDeviceBySerialNumber", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saOpenDeviceBySerialNumber(ref int device, int serialNumber);

        /// <summary>
        /// Puts the unit in the indicated mode.
        /// Will return an error code if the device is currently initialized by this program or another program.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="mode"> The mode.</param>
        /// <param name="flag"> The flag.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saInitiate", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saInitiate(int device, SA_Modes mode, uint flag);

        /// <summary>
        /// Aborts the active mode of the device. Doing this will close the device for other programs/calls
        /// until initiate is called again.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saAbort", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saAbort(int device);

        /// <summary>
        /// Closes the device.
        /// This function must be called for every device ID received for other programs/calls to be able to open/use it.
        /// Once closed the device ID will be marked as invalid.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saCloseDevice", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saCloseDevice(int device);

        /// <summary>
        /// Preset instrument to a factory default state.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saPreset", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saPreset(int device);

        #endregion Open/Close Device

        #region Device Information

        /// <summary>
        /// Gets the firmware string. This function requires a pointer an allocated string to be passedin.
        /// The suggested size of the string is 16.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="firmwareString"> The firmware version string variable.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saGetFirmwareString", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saGetFirmwareString(int device, IntPtr firmwareString);

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="type"> The type.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saGetDeviceType", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saGetDeviceType(int device, ref saDeviceType type);

        #endregion Device Information

        #region Configuration

        /// <summary>
        /// Configures the data aquisition path of the instrument.
        /// </summary>
        /// <param name="device"> The Device.</param>
        /// <param name="detector"> The detector type.</param>
        /// <param name="scale"> The Y scale.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saConfigAcquisition", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saConfigAcquisition(int device, int detector, int scale);

        /// <summary>
        /// Configure the current instrument center and span settings.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="center"> The center frequency.</param>
        /// <param name="span"> The span.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saConfigCenterSpan", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saConfigCenterSpan(int device, double center, double span);

        /// <summary>
        /// Configure the current instrument reference level.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="rl"> The channel signal reference level.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saConfigLevel", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saConfigLevel(int device, double rl);

        /// <summary>
        /// Configures both the attenuation and gain levels set on receiver.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="atten"> The attenuation level.</param>
        /// <param name="gain"> The gain level.</param>
        /// <param name="preamp"> The preamp flag.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saConfigGainAtten", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saConfigGainAtten(int device, int atten, int gain, bool preamp);

        /// <summary>
        /// Configures the couplings between setting a sweep.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="rbw"> The resolution bandwidth.</param>
        /// <param name="vbw"> The video bandwidth.</param>
        /// <param name="reject"> On/off flag for the rejection filter.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saConfigSweepCoupling", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saConfigSweepCoupling(int device, double rbw, double vbw, bool reject);

        /// <summary>
        /// Queries the characteristics of the next full sweep.
        /// Includes, start frequency, bin size, and length.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="sweepLength"> The sweep length.</param>
        /// <param name="startFreq"> The start frequency.</param>
        /// <param name="binSize"> The bin size.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saQuerySweepInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saQuerySweepInfo(int device, ref int sweepLength, ref double startFreq, ref double binSize);

        /// <summary>
        /// Configures the units of the acquisition.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="units"> The units.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saConfigProcUnits", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saConfigProcUnits(int device, int units);

        #endregion Configuration

        #region Self Test

        /// <summary>
        /// Executes the instrument's self diagnostics.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="results"> The results.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saSelfTest", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saSelfTest(int device, ref saSelfTestResults results);

        #endregion Self Test

        #region Measurement Functions

        /// <summary>
        /// Calls the next available sweep from the device. If saInitiate was called in SA_SWEEPING before, it will not
        /// call abort and attempt to stitch together overlapping frames.
        /// The sweep information (bin size, length, etc.) should not be modified between calls to this function, or it will
        /// clear the current sweep and restart in order to maintain internal memory consistency.
        /// When the function returns the next best sweep will be placed into the min and max array.
        /// The max and min arrays must be allocated to at least the size indicated by the saQuerySweepInfo
        /// function before calling this function.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="min"> The min array.</param>
        /// <param name="max"> The max array.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saGetSweep_32f", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saGetSweep_32f(int device, float[] min, float[] max);

        /// <summary>
        /// This function acts in much the same way saGetSweep_32f does, with the exception of the start and stop markers.
        /// Instead of returning the entire sweep in your given buffer, you may specify a start and end index for the data you care about.
        /// The sweep info given by the saQuerySweepInfo function, still applies, but you may only care about
        /// a subset of the total data for your computation.
        /// This function will fill in your buffer between the start and stop index given, with respect to the sweep info.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="min"> The min.</param>
        /// <param name="max"> The max.</param>
        /// <param name="start"> The start.</param>
        /// <param name="stop"> The stop.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saGetPartialSweep_32f", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saGetPartialSweep_32f(int device, ref float min, ref float max, ref int start, ref int stop);

        /// <summary>
        /// Gets the internal temperature.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="temp"> The temp.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saQueryTemperature", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saQueryTemperature(int device, ref float temp);

        /// <summary>
        /// Queries for diagnostic voltage readings.
        /// </summary>
        /// <param name="device"> The device.</param>
        /// <param name="voltage"> The voltage.</param>
        /// <returns> The <see cref="saStatus"/>.</returns>
        [DllImport("sa_api.dll", EntryPoint = "saQueryDiagnostics", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern saStatus c_saQueryDiagnostics(int device, ref float voltage);

        #endregion Measurement Functions

        #endregion External Functions

    }

}
