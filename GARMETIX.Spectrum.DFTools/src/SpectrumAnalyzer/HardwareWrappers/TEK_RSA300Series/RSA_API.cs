/*
 * Declares acquisition status flags and a matching set of booleans for the RSA300 wrapper. It also
 * declares satellite-system choices and trace, trigger, detector, window and unit codes, each
 * member with an explicit number.
 */
using System;

/// ///////////////////////////////////////////////
/// These values are used in multiple configuraiton functions
/// ///////////////////////////////////////////////

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series
{
    /// <summary>
    /// Each member is its own bit, so several conditions combine in one value: ADCOverrange |
    /// Lo1Unlock = 0x0005, and a single condition is tested with &amp;.
    /// </summary>
    [Flags]
    public enum AcqDataStatusFlags
    {
        ADCOverrange = 0x0001,
        RefFreqUnlock = 0x0002,
        Lo1Unlock = 0x0004,
        Lo2Unlock = 0x0008,
        LowSupplyVoltage = 0x0010,
        ADCDataLost = 0x0020,
        Event1PPS = 0x0040,
        EventTrig1 = 0x0080,
        EventTrig2 = 0x0100,
    }

    public enum GNSS_SATSYS
    {
        GNSS_GPS_GLONASS = 0,
        GNSS_GPS_BEIDOU = 1,
        GNSS_GPS = 2,
        GNSS_GLONASS = 3,
        GNSS_BEIDOU = 4,
    }

    /// <summary>
    /// Holds the same nine conditions as the flag bits, as separate booleans in the same order.
    /// </summary>
    public struct AcqDataStatus
    {
        public bool ADCOverrange;
        public bool RefFreqUnlock;
        public bool Lo1Unlock;
        public bool Lo2Unlock;
        public bool LowSupplyVoltage;
        public bool ADCDataLost;
        public bool Event1PPS;
        public bool EventTrig1;
        public bool EventTrig2;
    }

    /// <summary>
    /// Return status of the RSA_API.dll calls; zero is success.
    /// </summary>
    public enum ReturnStatus
    {
        noError = 0,
    }

    public enum TriggerModes
    {
        FreeRun = 0,
    }

    public enum SpectrumTraces
    {
        Trace1 = 0,
    }

    public enum SpectrumDetectors
    {
        PosPeak = 0,
        NegPeak = 1,
        AverageRMS = 2,
    }

    public enum SpectrumWindows
    {
        Hann = 5,
    }

    public enum SpectrumVerticalUnits
    {
        dBm = 0,
    }
}
