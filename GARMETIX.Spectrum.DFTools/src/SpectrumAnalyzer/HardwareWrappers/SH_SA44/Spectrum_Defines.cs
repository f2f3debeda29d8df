namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_SA44
{
    /// <summary>
    ///     Attenuation settings for the Spectrum Hound
    /// </summary>
    public enum SA_Attenuation
    {
        /// <summary>
        /// -1 selects automatic attenuation. Fixed steps are 5 dB each, so value × 5 gives the
        /// attenuation in dB.
        /// </summary>
        SA_AUTO_ATTEN = -1,

        SA_0DB = 0,

        SA_5DB = 1,

        SA_10DB = 2,

        SA_15DB = 3,
    }

    /// <summary>
    ///     Detector for recording data points
    /// </summary>
    public enum SA_Detector
    {
        /// <summary>
        /// Numbered to match the detector values used by the native API calls.
        /// </summary>
        SA_MIN_MAX = 0,

        SA_AVERAGE = 1,
    }

    /// <summary>
    ///     Selectable gain settings for the Spectrum Hound
    /// </summary>
    public enum SA_Gain
    {
        /// <summary>
        /// -1 selects automatic gain. Explicit settings start at 0.
        /// </summary>
        SA_AUTO_GAIN = -1,

        SA_16DBATTEN = 0,

        SA_MIDRANGE = 1,

        SA_12DBDIGITALGAIN = 2,
    }

    public enum SA_Modes
    {
        /// <summary>
        /// Idle is -1, so the zero default of a field reads as sweeping, not idle.
        /// </summary>
        SA_IDLE = -1,

        SA_SWEEPING = 0,

        SA_REAL_TIME = 1,

        SA_IQ = 2,

        SA_AUDIO = 3,

        SA_TG_SWEEP = 4,
    }

    /// <summary>
    ///     Scale type for marker values of non-binary trace blocks
    /// </summary>
    public enum SA_Scales
    {
        SA_LOG_SCALE = 0,

        SA_LIN_SCALE = 1,

        SA_LOG_FULL_SCALE = 2,

        SA_LIN_FULL_SCALE = 3,
    }

    /// <summary>
    ///     Unit type for marker values of non-binary trace blocks
    /// </summary>
    public enum SA_Units
    {
        SA_LOG_UNITS = 0,

        SA_VOLT_UNITS = 1,

        SA_POWER_UNITS = 2,

        SA_BYPASS = 3,
    }

    /// <summary>
    ///     Device identifier returned by saGetDevice
    /// </summary>
    public enum saDeviceType
    {
        /// <summary>
        /// Members after the first are numbered implicitly: SA44 = 1, SA44B = 2, SA124A = 3, SA124B
        /// = 4.
        /// </summary>
        saDeviceTypeNone = 0,
        saDeviceTypeSA44,
        saDeviceTypeSA44B,
        saDeviceTypeSA124A,
        saDeviceTypeSA124B,
    }

    /// <summary>
    ///     Constant frequency limits from Spectrum_Defines.h
    /// </summary>
    public static class Spectrum_Limits
    {
        /// <summary>
        /// SA_MaxSpan equals SA44_MaxFreq and SA_MinSpan equals SA44_MinFreq, so a span never
        /// exceeds the full tuning range.
        /// </summary>
        public const double SA44_MaxFreq = 4400.0;
        public const double SA44_MinFreq = 0.000001;

        public const double SA_MaxSpan = 4400.0;
        public const double SA_MinSpan = 0.000001;

        public const double SA_MaxRBW = 6.0;
        public const double SA_MinRBW = 0.0000001;

        public const double SA_Max_Ref = 20.0;

        public const double SA_Max_Atten = 15.0;

        public const double SA_Min_RT_RBW = 100.0;

        public const double SA_Max_RT_RBW = 10000.0;

        public const double SA_Min_IQ_Bandwidth = 100.0;

        public const double SA_Max_IQ_Decimation = 128.0;
    }

    /// <summary>
    ///     Return status of all Spectrum API functions
    /// </summary>
    public enum saStatus
    {
        /// <summary>
        /// Negative values are errors, zero is success, and positive values are warnings where the
        /// call still completed. Values are not contiguous, so range loops over them are invalid.
        /// </summary>
        saUnknownErr = -666,

        /// <summary>
        ///     Requested frequency out of range
        /// </summary>
        saFrequencyRangeErr = -99,

        saInvalidDetectorErr = -95,

        saInvalidScaleErr = -94,

        /// <summary>
        ///     Requested RBW setting is out of range
        /// </summary>
        saBandwidthErr = -91,

        /// <summary>
        ///     Attempt to set external reference mode failed because no external input was detected
        /// </summary>
        saExternalReferenceNotFound = -89,

        /// <summary>
        ///     The crystal oven has not reached a stable temperature
        /// </summary>
        saOvenColdErr = -20,

        /// <summary>
        ///     An internet connection is necessary for this operation, but no internet connection could be found
        /// </summary>
        saInternetErr = -12,

        /// <summary>
        ///     An error occurred in USB communication with the device
        /// </summary>
        saUSBCommErr = -11,

        /// <summary>
        ///     A tracking generator is required for this operation, but no generator was found
        /// </summary>
        saTrackingGeneratorNotFound = -10,

        /// <summary>
        ///     Operation cannot be completed due to the current mode not being Idle. Call saIDLE() first
        /// </summary>
        saDeviceNotIdleErr = -9,

        /// <summary>
        ///     No Spectrum Hound is present or the driver could not find it. Make sure you install the SiLabs USB driver
        /// </summary>
        saDeviceNotFoundErr = -8,

        /// <summary>
        ///     An incompatible mode is set. I.E. saConfigIQ cannot be called in real-time mode
        /// </summary>
        saInvalidModeErr = -7,

        /// <summary>
        ///     Operation failed because no valid configuration exists. Call saConfig*() first
        /// </summary>
        saNotConfiguredErr = -6,

        /// <summary>
        ///     saOpenDevice() was called when a device is already opened
        /// </summary>
        saTooManyDevicesErr = -5,

        /// <summary>
        ///     A function parameter is invalid. Make sure a valid non null pointer to an output parameter is being passed
        /// </summary>
        saInvalidParameterErr = -4,

        /// <summary>
        ///     Need to call saOpenDevice() before calling this function
        /// </summary>
        saDeviceNotOpenErr = -3,

        /// <summary>
        ///     The demo version of the API does not contain this function. Please purchase a license on the Signal Hound
        ///     website
        /// </summary>
        saInvalidDeviceErr = -2,

        /// <summary>
        ///     A supplied pointer is null and can not be used to write data out to
        /// </summary>
        saNullPtrErr = -1,

        /// <summary>
        ///     No warnings or errors occurred, function executed as expected
        /// </summary>
        saNoError = 0,

        /// <summary>
        ///     The temperature of the spectrum analyzer is colder that its rated range
        /// </summary>
        saNoCorrections = 1,

        /// <summary>
        ///     The temperature of the spectrum analyzer is hotter that its rated range
        /// </summary>
        saCompressionWarning = 2,

        /// <summary>
        ///     A requested parameter was outside the valid range for the operation and was clipped to the boundary value
        /// </summary>
        saParameterClamped = 3,

        /// <summary>
        /// Highest warning code. Any value above zero is still a completed call.
        /// </summary>
        saBandwidthClamped = 4,
    }

    /// <summary>
    ///     Results of c_saSelfTest, which nothing calls; the layout of the native results is not
    ///     known here, so it carries no fields.
    /// </summary>
    public struct saSelfTestResults
    {
    }
}
