/*
 * Wraps the native bb_api.dll as static P/Invoke calls, most of which return bbStatus. Search
 * reads the attached serial numbers, opens each device and publishes the ones that opened as
 * SH_Devices. ErrorCheck turns a failing status into an exception. Most of the other imports take
 * the device handle that opening produces, so a device must be opened before they are used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_BB60
{
    /// <summary>
    ///     Return status of the bb_api functions: zero is success, negative values are errors and
    ///     positive values are warnings.
    /// </summary>
    public enum bbStatus
    {
        /// <summary>
        /// Search and ErrorCheck compare against this value only, so every other status counts as
        /// failure.
        /// </summary>
        bbNoError = 0,
    }

    /// <summary>
    /// Defines the <see cref="SH_BB60" />: the bb_api.dll calls, in the form of the SH_SA44 wrapper.
    /// </summary>
    public static class SH_BB60
    {
        /// <summary>
        /// Gets the SH_Devices
        /// </summary>
        public static List<SH_DeviceInfo> SH_Devices { get; private set; }

        /// <summary>
        /// Searches for connected devices and opens each one found. A missing bb_api.dll leaves an
        /// empty list.
        /// </summary>
        public static void Search()
        {
            // The native call fills this array in place, and it has room for eight serial numbers.
            int[] serialNumbers = new int[8];
            List<SH_DeviceInfo> localList = new List<SH_DeviceInfo>();
            // Starting at -1 keeps the loop from running if the native call leaves the count
            // unwritten.
            int numFound = -1;

            try
            {
                c_bbGetSerialNumberList(serialNumbers, ref numFound);

                for (int i = 0; i < numFound; i++)
                {
                    int devID = -1;
                    // A failed open skips that serial, and the search goes on with the next one.
                    if (c_bbOpenDeviceBySerialNumber(ref devID, serialNumbers[i]) == bbStatus.bbNoError)
                    {
                        localList.Add(new SH_DeviceInfo(devID, serialNumbers[i]));
                    }
                }
            }
            catch
            {
                // Any exception, such as the DLL or an entry point failing to load, leaves the
                // result empty rather than partial.
                localList.Clear();
            }
            finally
            {
                // Runs on every path, so after Search returns SH_Devices is never null; before the
                // first call it is null.
                SH_Devices = localList;
            }
        }

        /// <summary>
        /// Turns every status other than bbNoError into an SH_Exception carrying the driver's message.
        /// </summary>
        public static void ErrorCheck(bbStatus status)
        {
            if (status != bbStatus.bbNoError)
            {
                // Positive warning codes throw as well. The message text is copied out of the
                // native ANSI string that the driver returns.
                throw new SH_Exception("SH_BB60 Error - " + Marshal.PtrToStringAnsi(c_bbGetErrorString(status)));
            }
        }

        #region External Functions

        /// <summary>
        /// int[] is passed to native code as a pointer to its first element, and ref int as the
        /// address of the count.
        /// </summary>
        [DllImport("bb_api.dll", EntryPoint = "bbGetSerialNumberList", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbGetSerialNumberList(int[] serialNumbers, ref int deviceCount);

        /// <summary>
        /// devID is passed by address and receives the handle that the later device calls take.
        /// </summary>
        [DllImport("bb_api.dll", EntryPoint = "bbOpenDeviceBySerialNumber", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbOpenDeviceBySerialNumber(ref int device, int serialNumber);

        /// <summary>
        /// Returns a pointer to a native string rather than a managed string, so callers convert
        /// it, as ErrorCheck does with PtrToStringAnsi.
        /// </summary>
        [DllImport("bb_api.dll", EntryPoint = "bbGetErrorString", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr c_bbGetErrorString(bbStatus status);

        /// <summary>
        /// Also returns a raw string pointer, to be read the same way.
        /// </summary>
        [DllImport("bb_api.dll", EntryPoint = "bbGetAPIVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr c_bbGetAPIVersion();

        [DllImport("bb_api.dll", EntryPoint = "bbGetDeviceType", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbGetDeviceType(int device, ref uint type);

        [DllImport("bb_api.dll", EntryPoint = "bbGetFirmwareVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbGetFirmwareVersion(int device, ref int version);

        [DllImport("bb_api.dll", EntryPoint = "bbCloseDevice", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbCloseDevice(int device);

        [DllImport("bb_api.dll", EntryPoint = "bbPreset", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbPreset(int device);

        [DllImport("bb_api.dll", EntryPoint = "bbInitiate", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbInitiate(int device, uint mode, uint flag);

        [DllImport("bb_api.dll", EntryPoint = "bbAbort", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbAbort(int device);

        [DllImport("bb_api.dll", EntryPoint = "bbConfigureCenterSpan", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbConfigureCenterSpan(int device, double center, double span);

        [DllImport("bb_api.dll", EntryPoint = "bbConfigureSweepCoupling", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbConfigureSweepCoupling(int device, double rbw, double vbw, double sweepTime, uint rbwType, uint rejection);

        [DllImport("bb_api.dll", EntryPoint = "bbConfigureLevel", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbConfigureLevel(int device, double refLevel, double atten);

        [DllImport("bb_api.dll", EntryPoint = "bbConfigureGain", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbConfigureGain(int device, int gain);

        [DllImport("bb_api.dll", EntryPoint = "bbConfigureWindow", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbConfigureWindow(int device, uint window);

        [DllImport("bb_api.dll", EntryPoint = "bbConfigureProcUnits", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbConfigureProcUnits(int device, uint units);

        [DllImport("bb_api.dll", EntryPoint = "bbConfigureAcquisition", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbConfigureAcquisition(int device, uint detector, uint scale);

        /// <summary>
        /// Both float arrays go to native code as pointers, and only arraySize tells it how many
        /// values to write, so each array must hold at least that many.
        /// </summary>
        [DllImport("bb_api.dll", EntryPoint = "bbFetchTrace_32f", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbFetchTrace_32f(int device, int arraySize, float[] min, float[] max);

        /// <summary>
        /// Native order: trace length, bin size, start frequency.
        /// </summary>
        [DllImport("bb_api.dll", EntryPoint = "bbQueryTraceInfo", CallingConvention = CallingConvention.Cdecl)]
        public static extern bbStatus c_bbQueryTraceInfo(int device, ref uint traceLen, ref double binSize, ref double start);

        #endregion
    }
}
