using System;
using System.Linq;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.TEK_RSA300Series
{
    //Simple interface class to transfer device info 
    // from delegates to instrument-specific wrapper
    public class RSADeviceInfo
    {
        /// <summary>
        /// The fields are public and mutable, and the constructor copies them without any checks.
        /// </summary>
        public int ID;
        public string SerialNumber;
        public string Type;

        public RSADeviceInfo(int devID, string devSN, string devType)
        {
            ID = devID;
            SerialNumber = devSN;
            Type = devType;
        }


    }
}
