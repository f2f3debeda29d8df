/*
 * Exposes a playback node's spectrum analyzer, direction finder and radio receiver settings as
 * property grid entries. Each getter formats a value held in an underscore-prefixed field for
 * display. Each setter compares the new value with that field, or rejects an Error enum value, and
 * otherwise forwards a keyed request through Host.SendChatMessage. No setter writes the field, so
 * a shown value stays the same until that field changes. Attributes set grid grouping, ordering,
 * editors and read-only state, and most entries are read-only.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.UI.ModifiedPropertyGrid;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
    [TypeConverter(typeof(PropertiesDeluxeTypeConverter))]
    public class NodeSettingsPlayback : NodeSettings
    {
        /// <summary>
        /// Only hands the host to the base constructor; every setter sends its change request
        /// through Host.
        /// </summary>
        public NodeSettingsPlayback(NodeObjectMaster host) : base(host) { }

        #region SpectrumAnalyzer
        /// <summary>
        /// The leading tabs in Category names set group order, because the grid sorts categories
        /// alphabetically and tabs sort before letters. Four tabs put this group ahead of Direction
        /// Finder (three) and Radio Receiver (two). PropertyOrder values follow the same split:
        /// 110–130 here, 210–213 for the direction finder and 409–414 for the receiver.
        /// </summary>
        [PropertyOrder(110)]
        [DisplayName("Center Frequency")]
        [Description("The tuned center frequency")]
        [ReadOnly(true)]
        [Editor(typeof(NodeSettings.FrequencyTypeEditor), typeof(UITypeEditor))]
        [Category("\t\t\t\tSpectrum Analyzer")]
        public String saCenterFrequency
        {
            set
            {
                if (Convert.ToDouble(value) != _saCenterFrequency.Value)
                {
                    // Only the request is sent, under key SA_CF. _saCenterFrequency is left as it
                    // was, so the getter keeps showing the previous frequency.
                    Host.SendChatMessage("SA_CF", Convert.ToDouble(value));
                }
            }
            get { return _saCenterFrequency.ToString(); }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Span Frequency")]
        [Description("The tuned span frequency")]
        [PropertyOrder(111)]
        [ReadOnly(true)]
        [Editor(typeof(NodeSettings.FrequencyTypeEditor), typeof(UITypeEditor))]
        public String saSpanFrequency
        {
            set {
                // Same pattern as the center frequency, sent under key SA_SF.
                if (Convert.ToDouble(value) != _saSpanFrequency.Value)
                {
                    Host.SendChatMessage("SA_SF", Convert.ToDouble(value));
                }
            }
            get { return _saSpanFrequency.ToString(); }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("RBW")]
        [Description("The resolution bandwidth (RBW) of the spectrum analyzer")]
        [PropertyOrder(112)]
        [ReadOnly(true)]
        [Editor(typeof(NodeSettings.FrequencyTypeEditor), typeof(UITypeEditor))]
        public String saRBW
        {
            set {
                // Same numeric comparison as the other frequencies; the RBW goes out under key
                // SA_RBW.
                if (Convert.ToDouble(value) != _saRBW.Value)
                {
                    Host.SendChatMessage("SA_RBW", Convert.ToDouble(value));
                }
            }
            get { return _saRBW.ToString(); }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Power Units")]
        [Description("The power units associated with the measured signal level, reference level, and vertical position")]
        [PropertyOrder(113)]
        [ReadOnly(true)]
        public SAHardware.PowerUnitType saPowerUnits
        {
            set
            {
                // Error is never forwarded. Any other unit first sets Host.SetSAVertPos, then
                // sends the enum's name as text under SA_PU.
                if (value != SAHardware.PowerUnitType.Error)
                {
                    Host.SetSAVertPos = true;
                    Host.SendChatMessage("SA_PU", value.ToString());
                }
            }
            get { return _saPowerUnits; }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Reference Level")]
        [Description("The reference level of the equipment in the units specified by the \"Power Units\" property")]
        [PropertyOrder(114)]
        [ReadOnly(true)]
        public String saReferenceLevel
        {
            set
            {
                // Compares against the bare level text, without the unit suffix the getter adds.
                if (value != _saReferenceLevel.ToString())
                {
                    Host.SetSAVertPos = true;
                    // Only the integer that StringUtils.ExtractIntFromString takes from the text
                    // is sent.
                    Host.SendChatMessage("SA_RL", StringUtils.ExtractIntFromString(value));
                }
            }
            // Shows the level, a space and the power unit's enum name. For example, a level of -10
            // with unit U shows as "-10 U".
            get { return _saReferenceLevel.ToString() + " " + _saPowerUnits.ToString(); }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Attentuation")]
        [Description("The attenuation of the spectrum analyzer measured in dB")]
        [PropertyOrder(117)]
        [ReadOnly(true)]
        public String saAttenuationSetting
        {
            set
            {
                if (value != _saAttenuationSetting)
                {
                    // "Auto" is the only non-numeric entry. It is sent as -1, the same value the
                    // getter turns back into "Auto".
                    if (value == "Auto")
                    {
                        Host.SendChatMessage("SA_ATT", -1);
                    }
                    else
                    {
                        Host.SendChatMessage("SA_ATT", StringUtils.ExtractIntFromString(value));
                    }
                }
            }
            get
            {
                // -1 stands for automatic attenuation. Any other value, such as 10, shows as "10
                // dB".
                if (_saAttenuation == -1)
                {
                    return "Auto";
                }
                else
                {
                    return _saAttenuation.ToString() + " dB";
                }
            }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Pre-amp")]
        [PropertyAttributesProvider("PreAmpAttributesProvider")]
        [Description("Enable or disable the built in preamplifier")]
        [PropertyOrder(120)]
        public SAHardware.OnOffToggleType saPreAmp_t
        {
            set
            {
                // The stored pre-amp state is a Boolean, so it is turned into On/Off before
                // comparing with the chosen value.
                SAHardware.OnOffToggleType current = (_saPreAmp ? SAHardware.OnOffToggleType.On : SAHardware.OnOffToggleType.Off);
                if (value != current)
                {
                    // Every value other than Off, not only On, is sent as true.
                    Host.SendChatMessage("SA_PA", (value != SAHardware.OnOffToggleType.Off ? true : false));
                }
            }
            get
            {
                if (_saPreAmp) { return SAHardware.OnOffToggleType.On; } else { return SAHardware.OnOffToggleType.Off; }
            }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Trace 1 Mode")]
        [Description("The trace mode being measured")]
        [PropertyOrder(122)]
        [ReadOnly(true)]
        public SAHardware.TraceType saTraceType
        {
            set
            {
                // Error is filtered out; any other trace mode goes out by name under SA_TT.
                if (value != SAHardware.TraceType.Error)
                {
                    Host.SendChatMessage("SA_TT", value.ToString());
                }
            }
            get { return _saTraceType; }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Traces Averages (Averaging Only)")]
        [Description("The number of averages being used to compute the \"Average\" type of \"Trace Type\"")]
        [PropertyOrder(126)]
        [ReadOnly(true)]
        public Int32 saTraceAveragingCount
        {
            set
            {
                // The count is compared directly and forwarded unchanged under SA_TAC, with no
                // range check here.
                if (value != _saTraceAveragingCount)
                {
                    Host.SendChatMessage("SA_TAC", value);
                }
            }
            get { return _saTraceAveragingCount; }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Detection Mode")]
        [Description("The detection mode used to measure the received power")]
        [PropertyOrder(128)]
        [ReadOnly(true)]
        public SAHardware.DetectionModeType saDetectionMode
        {
            set
            {
                if (value != SAHardware.DetectionModeType.Error)
                {
                    Host.SendChatMessage("SA_DM", value.ToString());
                }
            }
            get { return _saDetectionMode; }
        }

        [Category("\t\t\t\tSpectrum Analyzer")]
        [DisplayName("Run Continuous?")]
        [Description("True = running continuous\nFalse = single sweep mode")]
        [PropertyOrder(130)]
        [ReadOnly(true)]
        public Boolean saRunContinuous
        {
            set
            {
                // A change in either direction is sent as the new Boolean under SA_RC.
                if (value != _saRunContinuous)
                {
                    Host.SendChatMessage("SA_RC", value);
                }
            }
            get { return _saRunContinuous; }
        }
        #endregion

        #region DirectionFinder
        [Category("\t\t\tDirection Finder")]
        [DisplayName("Frequency")]
        [Description("The tuned frequency")]
        [PropertyOrder(210)]
        [ReadOnly(true)]
        [Editor(typeof(NodeSettings.FrequencyTypeEditor), typeof(UITypeEditor))]
        public String dfFrequency
        {
            set
            {
                // Uses the same numeric text conversion as the analyzer frequencies, so
                // non-numeric text throws here too; the request key is DF_F.
                if (Convert.ToDouble(value) != _dfFrequency.Value)
                {
                    Host.SendChatMessage("DF_F", Convert.ToDouble(value));
                }
            }
            get { return _dfFrequency.ToString(); }
        }

        [Category("\t\t\tDirection Finder")]
        [DisplayName("Receiver Mode")]
        [Description("The demodulation mode of the receiver (should match the signal-type of the tuned frequency)")]
        [PropertyOrder(211)]
        [ReadOnly(true)]
        public DFHardware.ReceiverModeType dfReceiverMode
        {
            set
            {
                // Each direction finder enum setter skips its Error member and sends the enum's
                // name as text.
                if (value != DFHardware.ReceiverModeType.Error)
                {
                    Host.SendChatMessage("DF_RM", value.ToString());
                }
            }
            get { return _dfReceiverMode; }
        }

        [Category("\t\t\tDirection Finder")]
        [DisplayName("Integration Time")]
        [Description("The bearing integration time of the receiver in milliseconds")]
        [PropertyOrder(212)]
        [ReadOnly(true)]
        public DFHardware.IntegrationTimeType dfIntegrationTime
        {
            set
            {
                if (value != DFHardware.IntegrationTimeType.Error)
                {
                    // The integration time goes out as its enum name under DF_IT; the getter still
                    // returns _dfIntegrationTime.
                    Host.SendChatMessage("DF_IT", value.ToString());
                }
            }
            get { return _dfIntegrationTime; }
        }

        [Category("\t\t\tDirection Finder")]
        [DisplayName("Antenna Orientation")]
        [Description("Normal = Ground/Antenna\nInverted = Airplane")]
        [PropertyOrder(213)]
        [ReadOnly(true)]
        public DFHardware.AntennaOrientationType dfAntennaOrientation
        {
            set
            {
                if (value != DFHardware.AntennaOrientationType.Error)
                {
                    // The orientation is sent by name under DF_AO.
                    Host.SendChatMessage("DF_AO", value.ToString());
                }
            }
            get { return _dfAntennaOrientation; }
        }
        #endregion

        #region RadioReceiver
        /// <summary>
        /// Unlike most entries, this one has no ReadOnly attribute. Its grid attributes come from
        /// RecordingModeAttributesProvider, and it is edited with FrequencyPadTypeEditor.
        /// </summary>
        [Category("\t\tRadio Receiver")]
        [DisplayName("Tuned Frequency")]
        [Description("The tuned frequency")]
        [PropertyOrder(409)]
        [PropertyAttributesProvider("RecordingModeAttributesProvider")]
        [Editor(typeof(NodeSettings.FrequencyPadTypeEditor), typeof(UITypeEditor))]
        public String rxTunedFrequency
        {
            set
            {
                // The check compares text. The current display string is parsed to a double and
                // turned back into text, so if that gives "145.5", an entry of "145.50" still
                // counts as a change and is sent.
                if (value != StringUtils.ExtractDoubleFromString(rxTunedFrequency).ToString())
                {
                    Host.SendChatMessage("RX_F", Convert.ToDouble(value));
                }
            }
            get { return _rxTunedFrequency.ToString(); }
        }

        [Category("\t\tRadio Receiver")]
        [DisplayName("Receiver Mode")]
        [Description("The demodulation mode of the receiver (should match the signal-type of the tuned frequency)")]
        [PropertyOrder(411)]
        [ReadOnly(true)]
        public RXHardware.DemodModeType rxReceiverMode
        {
            set
            {
                if (value != RXHardware.DemodModeType.Error)
                {
                    // Error is filtered out; other demodulation modes go out by name under RX_RM.
                    Host.SendChatMessage("RX_RM", value.ToString());
                }
            }
            get { return _rxReceiverMode; }
        }

        [Category("\t\tRadio Receiver")]
        [DisplayName("RF Squelch Setting")]
        [Description("The integer based squelch setting (0-100)")]
        [Editor(typeof(NodeSettings.SliderTypeEditor), typeof(UITypeEditor))]
        [PropertyOrder(412)]
        [ReadOnly(true)]
        public Int32 rxRFSquelchSetting
        {
            set
            {
                // The description says 0–100, but the setter does no range check and forwards any
                // integer that differs, under RX_SQ.
                if (value != _rxRFSquelchSetting)
                {
                    Host.SendChatMessage("RX_SQ", value);
                }
            }
            get { return _rxRFSquelchSetting; }
        }

        [Category("\t\tRadio Receiver")]
        [DisplayName("Bandwidth")]
        [Description("The IF bandwidth")]
        [PropertyOrder(414)]
        [ReadOnly(false)]
        public RXHardware.BandwidthType rxBandwidth
        {
            set
            {
                if (value != _rxBandwidth)
                {
                    // The enum's name, not its numeric value, is sent under RX_BW.
                    Host.SendChatMessage("RX_BW", value.ToString());
                }
            }
            get { return _rxBandwidth; }
        }
        #endregion
    }
}
