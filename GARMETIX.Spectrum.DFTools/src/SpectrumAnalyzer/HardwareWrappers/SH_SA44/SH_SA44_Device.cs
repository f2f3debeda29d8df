using System;
using System.Runtime.InteropServices;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_SA44
{
	/// <summary>
	/// The SH_SA44_Device.
	/// </summary>
	public class SH_SA44_Device
	{
		/// <summary>
		/// Gets or sets the Device.
		/// </summary>
		public SH_DeviceInfo Device { get; set; }
        /// <summary>
        /// Copied once from the device info at construction, and every native call uses it.
        /// Assigning a different Device later does not redirect those calls.
        /// </summary>
        private readonly int deviceID = -1;
		public string APIVersion = string.Empty;
		public string DeviceName = String.Empty;
		public string FirmwareVersion = String.Empty;
		public string SerialNumber = String.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="SH_SA44_Device"/> class.
		/// </summary>
		/// <param name="device"> The device.</param>
		public SH_SA44_Device(SH_DeviceInfo device)
		{
			this.deviceID = device.ID;
			this.Device = device;
		}
		/// <summary>
		/// The Connect
		/// </summary>
		public void Connect()
		{
			// Reads identity only; the handle was already opened during SH_SA44.Search. The device
			// type and firmware queries go through ErrorCheck. A failure throws, and fields not
			// yet reached keep their previous values.
			this.APIVersion = GetAPIVersion();
			this.SerialNumber = this.Device.SerialNumber.ToString();				
			this.DeviceName = GetDeviceNomenclature();
			this.FirmwareVersion = GetFirmwareVersion();
		}

		/// <summary>
		/// The Disconnect.
		/// </summary>
		public void Disconnect()
		{
			// After closing, the driver marks this ID invalid, but the object keeps the same ID.
			SH_SA44.ErrorCheck(SH_SA44.c_saCloseDevice(deviceID));
		}

		/// <summary>
		/// The Reset.
		/// </summary>
		public void Reset()
		{
			SH_SA44.ErrorCheck(SH_SA44.c_saPreset(deviceID));
		}

		/// <summary>
		/// The Run.
		/// </summary>
		public void Run()
		{
			// Starts sweeping mode with flag 0. Per the driver rules, this returns an error if the
			// device is already initiated by this or another program.
			SH_SA44.ErrorCheck(SH_SA44.c_saInitiate(deviceID, SA_Modes.SA_SWEEPING, 0));
		}

		/// <summary>
		/// The Stop.
		/// </summary>
		public void Stop()
		{
			// Aborting leaves the device closed to other programs and calls until Run initiates it
			// again.
			SH_SA44.ErrorCheck(SH_SA44.c_saAbort(deviceID));
		}

		/// <summary>
		/// The SPECTRUM_SetCenterFreqSpan.
		/// </summary>
		/// <param name="cf"> The cf.</param>
		/// <param name="span"> The span.</param>
		public void SPECTRUM_SetCenterFreqSpan(double cf, double span)
		{
			SH_SA44.ErrorCheck(SH_SA44.c_saConfigCenterSpan(deviceID, cf, span));
		}

		/// <summary>
		/// The SPECTRUM_ConfigSweepCoupling.
		/// </summary>
		/// <param name="rbw"> The rbw.</param>
		/// <param name="span"> The span.</param>
		public void SPECTRUM_ConfigSweepCoupling(double rbw, double span)
		{
			// Video bandwidth is set equal to RBW, and the rejection filter is always on.
			SH_SA44.ErrorCheck(SH_SA44.c_saConfigSweepCoupling(deviceID, rbw, rbw, true));
		}

		/// <summary>
		/// The AMPLITUDE_SetReferenceLevel.
		/// </summary>
		/// <param name="refLevel"> The refLevel.</param>
		public void AMPLITUDE_SetReferenceLevel(double refLevel)
		{
			SH_SA44.ErrorCheck(SH_SA44.c_saConfigLevel(deviceID, refLevel));
		}

		/// <summary>
		/// The AMPLITUDE_SetPreampAtten.
		/// </summary>
		/// <param name="preAmp"> The preAmp.</param>
		/// <param name="atten"> The atten.</param>
		/// <param name="gain"> The gain.</param>
		public void AMPLITUDE_SetPreampAtten(bool preAmp, int atten, int gain)
		{
            // Maps attenuation in dB to the driver's index: 0, 5, 10 and 15 give 0, 1, 2 and 3, so
            // 10 dB is sent as 2. Any other value is passed through unchanged.
            int synthAtten = atten;
            if (atten == 0)
            {
                synthAtten = 0;
            }
            else if (atten == 5)
            {
                synthAtten = 1;
            }
            else if (atten == 10)
            {
                synthAtten = 2;
            }
            else if (atten == 15)
            {
                synthAtten = 3;
            }
           
			SH_SA44.ErrorCheck(SH_SA44.c_saConfigGainAtten(deviceID, synthAtten, gain, preAmp));        
		}

		/// <summary>
		/// The SPECTRUM_ConfigAcquisition.
		/// </summary>
		/// <param name="detector"> The detector.</param>
		public void SPECTRUM_ConfigAcquisition(SA_Detector detector)
		{
			// The detector enum goes to the driver as its integer value, and scale is fixed at 0.
			SH_SA44.ErrorCheck(SH_SA44.c_saConfigAcquisition(deviceID, (int)detector, 0));
		}

		/// <summary>
		/// The SPECTRUM_GetTrace.
		/// </summary>
		/// <param name="minTracePoints"> The minTracePoints.</param>
		/// <param name="maxTracePoints"> The maxTracePoints.</param>
		public void SPECTRUM_GetTrace(float[] minTracePoints, float[] maxTracePoints)
		{
			// Both arrays must hold at least the SweepLength reported by SPECTRUM_GetTraceInfo.
			// The sweep settings must stay the same between calls, or the driver clears and
			// restarts the sweep.
			SH_SA44.ErrorCheck(SH_SA44.c_saGetSweep_32f(deviceID, minTracePoints, maxTracePoints));
		}

		/// <summary>
		/// The SPECTRUM_GetTemperature.
		/// </summary>
		/// <returns> The <see cref="float"/>.</returns>
		public float SPECTRUM_GetTemperature()
		{
			// A failed query throws in ErrorCheck, so this starting value is never returned from a
			// failed call.
			float fTemperature = 9999;
			SH_SA44.ErrorCheck(SH_SA44.c_saQueryTemperature(deviceID, ref fTemperature));
			return fTemperature;
		}


		/// <summary>
		/// The SPECTRUM_GetTraceInfo.
		/// </summary>
		/// <returns> The <see cref="SweepSettings"/>.</returns>
		public SweepSettings SPECTRUM_GetTraceInfo()
		{
			int sweepLength = 0;
			double startFreq = 0;
			double binSize = 0;
			
			// The reported length sets the minimum size of the buffers passed to
			// SPECTRUM_GetTrace, so query before allocating them.
			SH_SA44.ErrorCheck(SH_SA44.c_saQuerySweepInfo(deviceID, ref sweepLength, ref startFreq, ref binSize));
			
			return new SweepSettings(sweepLength, startFreq, binSize);
		}

		/// <summary>
		/// The GetAPIVersion.
		/// </summary>
		/// <returns>
		/// The <see cref="string"/>.
		/// </returns>
		private string GetAPIVersion()
		{
			// Points to static driver memory; the text is copied and the pointer is not freed.
			return Marshal.PtrToStringAnsi(SH_SA44.c_saGetAPIVersion());
		}

		/// <summary>
		/// The GetDeviceNomenclature.
		/// </summary>
		/// <returns> The <see cref="string"/>.</returns>
		private string GetDeviceNomenclature()
		{
			saDeviceType type = saDeviceType.saDeviceTypeNone;
			SH_SA44.ErrorCheck(SH_SA44.c_saGetDeviceType(deviceID, ref type));
			// The enum member name becomes the text stored in DeviceName.
			return type.ToString();
		}

		/// <summary>
		/// The GetFirmwareVersion.
		/// </summary>
		/// <returns>
		/// The <see cref="string"/>.
		/// </returns>
		private string GetFirmwareVersion()
		{
			// 16 bytes matches the driver's suggested firmware string size. The text is copied
			// into a managed string before the buffer is freed.
			IntPtr hPointerString = Marshal.AllocHGlobal(16);
			SH_SA44.ErrorCheck(SH_SA44.c_saGetFirmwareString(deviceID, hPointerString));
			string sFirmware = Marshal.PtrToStringAnsi(hPointerString);
			Marshal.FreeHGlobal(hPointerString);
			return sFirmware;
		}
	}

	/// <summary>
	/// Defines the <see cref="SH_DeviceInfo" />
	/// </summary>
	public class SH_DeviceInfo
    {
		/// <summary>
		/// Defines the ID
		/// </summary>
		public int ID;
		/// <summary>
		/// Defines the SerialNumber
		/// </summary>
		public int SerialNumber;

		/// <summary>
		/// Initializes a new instance of the <see cref="SH_DeviceInfo"/> class.
		/// </summary>
		/// <param name="devID">The devID<see cref="int"/></param>
		/// <param name="devSN">The devSN<see cref="int"/></param>
		public SH_DeviceInfo(int devID, int devSN)
        {
            this.ID = devID;
            this.SerialNumber = devSN;
        }

    }

}
