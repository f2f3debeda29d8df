/*
 * Collects the table-structure and data-format strings for six hardware sources (DF, SA, GPS, RX,
 * DMM and PRY) from the hardware objects that own them. Config must run before any other member:
 * every field starts null, and each getter dereferences one, so an earlier call throws
 * NullReferenceException. Config copies each device's Format into a template field and its HDDesc
 * into a descriptor field. GPS and PRY come from GPSInterface's static GenericHardware and
 * GenericGyro instead of from arguments. TableDescriptions then returns all twelve Structure
 * strings in a fixed order.
 */
using GARMETIX.Spectrum.DFTools;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using System.Collections.Generic;

namespace GARMETIX.Spectrum.Foxhunt.Core.FileInterface
{
    public class FileDescription
    {
        #region MEMBERS 

        /// <summary>
        /// Template fields hold each source's Format object; the ...Data properties read their
        /// DataFormat.
        /// </summary>
        HardwareTemplate htDF = null;
        HardwareTemplate htSA = null;
        HardwareTemplate htGPS = null;
        HardwareTemplate htRX = null;
        HardwareTemplate htDMM = null;
        HardwareTemplate htPRY = null;

        /// <summary>
        /// Descriptor fields hold each source's HDDesc object; the ...Desc properties read their
        /// DataFormat.
        /// </summary>
        HardwareDescriptor dsDF = null;
        HardwareDescriptor dsSA = null;
        HardwareDescriptor dsGPS = null;
        HardwareDescriptor dsRX = null;
        HardwareDescriptor dsDMM = null;
        HardwareDescriptor dsPRY = null;

        #endregion 

        #region INTERFACE 

        /// <summary>
        /// Returns the six template Structure strings first and then the six descriptor ones, each
        /// group in DF, SA, GPS, RX, DMM, PRY order, so callers that rely on position get the same
        /// layout on every call.
        /// </summary>
        public List<string> TableDescriptions()
        {
            return new List<string>()
            {
                htDF.Structure,
                htSA.Structure,
                htGPS.Structure,
                htRX.Structure,
                htDMM.Structure,
                htPRY.Structure,
                dsDF.Structure,
                dsSA.Structure,
                dsGPS.Structure,
                dsRX.Structure,
                dsDMM.Structure,
                dsPRY.Structure,
            };
        }

        /// <summary>
        /// Each call overwrites all twelve fields. A null argument throws partway through, leaving
        /// the earlier fields updated: a null sa sets htDF and then throws at sa.Format.
        /// </summary>
        public void Config(DFHardware df, RXHardware rx, SAHardware sa, DMMHardware dmm)
        {
            htDF = df.Format;
            htSA = sa.Format;
            htRX = rx.Format;
            htDMM = dmm.Format;
            htGPS = GPSInterface.GenericHardware.Format;
            htPRY = GPSInterface.GenericGyro.Format;

            dsDF = df.HDDesc;
            dsSA = sa.HDDesc;
            dsRX = rx.HDDesc;
            dsDMM = dmm.HDDesc;
            dsGPS = GPSInterface.GenericHardware.HDDesc;
            dsPRY = GPSInterface.GenericGyro.HDDesc;
        }

        /// <summary>
        /// Every ...Data and ...Desc property reads straight from the objects last stored by
        /// Config, so they reflect later changes to those objects.
        /// </summary>
        public string DFData
        {
            get { return htDF.DataFormat; }
        }

        public string SAData
        {
            get { return htSA.DataFormat; }
        }

        public string GPSData
        {
            get { return htGPS.DataFormat; }
        }

        public string PRYData
        {
            get { return htPRY.DataFormat; }
        }

        public string RXData
        {
            get { return htRX.DataFormat; }
        }

        public string DMMData
        {
            get { return htDMM.DataFormat; }
        }

        public string DFDesc
        {
            get { return dsDF.DataFormat; }
        }

        public string SADesc
        {
            get { return dsSA.DataFormat; }
        }

        public string GPSDesc
        {
            get { return dsGPS.DataFormat; }
        }

        public string PRYDesc
        {
            get { return dsPRY.DataFormat; }
        }

        public string RXDesc
        {
            get { return dsRX.DataFormat; }
        }

        public string DMMDesc
        {
            get { return dsDMM.DataFormat; }
        }

        #endregion 
    }
}
