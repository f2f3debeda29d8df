/*
 * Exposes one live node's settings to a property grid. Status properties read text columns
 * straight from the host's data set row. Editable spectrum analyzer, direction finder and receiver
 * properties show stored values and turn edits into keyed messages passed to Host.SendChatMessage.
 * No setter writes its backing value, so the grid only shows a change once that stored value
 * changes by other means. Text and number setters skip sending when the new value matches the
 * current one, while most enum setters only skip their Error member. The three attribute-provider
 * methods lock properties while IsReadOnly is set, and also hide or lock attenuation and the
 * pre-amp.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing.Design;

using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;

using GARMETIX.Spectrum.UI.ModifiedPropertyGrid;
using GARMETIX.Spectrum.Foxhunt.RT.DataSet;

namespace GARMETIX.Spectrum.Foxhunt.RT.Classes
{
  /// <summary>
  /// Data structure storing node settings
  /// </summary>
  [TypeConverter(typeof(PropertiesDeluxeTypeConverter))]
  public class NodeSettingsLive : NodeSettings
  {
    #region Constructor
    /// <summary>
    /// Keeps no state of its own; every value comes from inherited fields or from the host passed
    /// here.
    /// </summary>
    public NodeSettingsLive(NodeObjectMaster host) : base(host) { }
    #endregion

    #region Properties
    #region General Node Information

    /// <summary>
    /// Category names start with tab characters, which sort before letters. Under alphabetical
    /// category sorting, more tabs put a group higher: the four-tab General Node Information and
    /// Spectrum Analyzer groups come first, and the one-tab Digital Multimeter and GPS groups come
    /// last. This getter reads the Connection Status column of the host row as text on every call,
    /// so nothing is cached.
    /// </summary>
    [PropertyOrder(8)]
    [DisplayName("Connection Status")]
    [Description("The status of the connection to the node")]
    [ReadOnly(true)]
    [Category("\t\t\t\tGeneral Node Information")]
    public string nodeConnectionStatus
    {
      get
      {
        return Host.DataSetRow["Connection Status"].ToString();
      }
    }

    /// <summary>
    /// Reads the Endpoint Status column the same way; with no setter and ReadOnly(true), it cannot
    /// be edited from the grid.
    /// </summary>
    [PropertyOrder(9)]
    [DisplayName("Endpoint Status")]
    [Description("The status of the software at the node")]
    [ReadOnly(true)]
    [Category("\t\t\t\tGeneral Node Information")]
    public string nodeEndpointStatus
    {
      get 
      {
        return Host.DataSetRow["Endpoint Status"].ToString();
      }
    }

    #endregion

    #region Spectrum Analyzer

    /// <summary>
    /// The analyzer's hardware type and status come from the SpecAn Type and SpecAn Status columns,
    /// not from the settings fields behind the editable properties below.
    /// </summary>
    [PropertyOrder(105)]
    [DisplayName("Hardware Type")]
    [Description("The type of spectrum analyzer connected at the node")]
    [ReadOnly(true)]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public string saHardware
    {
      get
      {
        return Host.DataSetRow["SpecAn Type"].ToString();
      }
    }

    [PropertyOrder(106)]
    [DisplayName("Status")]
    [Description("The connection status of the spectrum analyzer connected at the node")]
    [ReadOnly(true)]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public string saStatus
    {
      get
      {
        return Host.DataSetRow["SpecAn Status"].ToString();
      }
    }

    [PropertyOrder(110)]
    [DisplayName("Center Frequency")]
    [Description("The tuned center frequency")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Editor(typeof(NodeSettings.FrequencyPadTypeEditor), typeof(UITypeEditor))]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public String saCenterFrequency
    {
      get { return _saCenterFrequency.ToString(); }
      set 
      {
        //Check if it changed
        if (value != StringUtils.ExtractDoubleFromString(_saCenterFrequency.ToString()).ToString())
        {
          Host.SendChatMessage("SA_CF", Convert.ToDouble(value));
        }
      }
    }

    /// <summary>
    /// Works like the center frequency setter but sends SA_SF; the getter returns the stored
    /// value's text with no units appended.
    /// </summary>
    [PropertyOrder(111)]
    [DisplayName("Span Frequency")]
    [Description("The tuned span frequency")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Editor(typeof(NodeSettings.FrequencyPadTypeEditor), typeof(UITypeEditor))]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public String saSpanFrequency
    {
      get
      {
        return _saSpanFrequency.ToString();
      }
      set 
      {
        //Check if it changed
        if (value != StringUtils.ExtractDoubleFromString(_saSpanFrequency.ToString()).ToString())
        {
          Host.SendChatMessage("SA_SF", Convert.ToDouble(value));
        }
      }
    }

    [PropertyOrder(112)]
    [DisplayName("RBW")]
    [Description("The resolution bandwidth (RBW) of the spectrum analyzer")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Editor(typeof(NodeSettings.FrequencyPadTypeEditor), typeof(UITypeEditor))]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public String saRBW
    {
      get { return _saRBW.ToString(); }
      set
      {
        //Check if it changed
        if (value != StringUtils.ExtractDoubleFromString(_saRBW.ToString()).ToString())
        {
          Host.SendChatMessage("SA_RBW", Convert.ToDouble(value));
        }
      }
    }

    /// <summary>
    /// Only the Error member is filtered out, so picking the unit already shown still sends SA_PU.
    /// Host.SetSAVertPos is raised before the message, as the reference level setter also does, and
    /// the unit is sent as the enum member's name.
    /// </summary>
    [PropertyOrder(113)]
    [DisplayName("Power Units")]
    [Description("The power units associated with the measured signal level, reference level, and vertical position")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public SAHardware.PowerUnitType saPowerUnits
    {
      get { return _saPowerUnits; }
      set 
      {
        if (value != SAHardware.PowerUnitType.Error)
        {
          Host.SetSAVertPos = true;

          Host.SendChatMessage("SA_PU", value.ToString());
        }    
      }
    }

    /// <summary>
    /// The getter appends a space and the power unit name to the level. The setter compares the
    /// typed text with the bare level and then sends SA_RL with StringUtils.ExtractIntFromString of
    /// it. For example, "-20.7 dBm" sends -20 because the fraction is truncated toward zero, and
    /// text with no digits sends 0. Host.SetSAVertPos is set first.
    /// </summary>
    [PropertyOrder(114)]
    [DisplayName("Reference Level")]
    [Description("The reference level of the equipment in the units specified by the \"Power Units\" property")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Editor(typeof(NodeSettings.NumberTypeEditor), typeof(UITypeEditor))]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public String saReferenceLevel
    {
      get { return _saReferenceLevel.ToString() + " " + _saPowerUnits.ToString();}
      set 
      {
        //Check if it changed
        if (value != _saReferenceLevel.ToString())
        {
          Host.SetSAVertPos = true;

          Host.SendChatMessage("SA_RL", StringUtils.ExtractIntFromString(value));
        }
      }
    }
    
    /// <summary>
    /// A stored attenuation of -1 is shown as "Auto"; any other value is shown as the number
    /// followed by " dB". The setter maps "Auto" back to -1 and passes other text through
    /// StringUtils.ExtractIntFromString, so "10 dB" sends SA_ATT with 10.
    /// AttenuationAttributesProvider decides whether the property is shown and locked.
    /// </summary>
    [PropertyOrder(117)]
    [DisplayName("Attentuation")]
    [Description("The attenuation of the spectrum analyzer measured in dB")]
    [PropertyAttributesProvider("AttenuationAttributesProvider")]
    [Editor(typeof(NodeSettings.AttenuationTypeEditor), typeof(UITypeEditor))]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public String saAttenuationSetting
    {
      get
      {
        if (_saAttenuation == -1)
          return "Auto";
        else
          return _saAttenuation.ToString() + " dB";
      }
      set 
      {
        //Check if it changed
        if (value != _saAttenuationSetting)
        {
          if (value == "Auto")
            Host.SendChatMessage("SA_ATT", -1);
          else
            Host.SendChatMessage("SA_ATT", StringUtils.ExtractIntFromString(value));
        }
      }
    }
    
    /// <summary>
    /// The grid shows an On/Off enum, but the stored pre-amp flag is a bool. The setter rebuilds
    /// the current enum from that flag and sends SA_PA only when the choice differs, mapping Off to
    /// false and any other member to true.
    /// </summary>
    [PropertyOrder(120)]
    [DisplayName("Pre-amp")]
    [Description("Enable or disable the built in preamplifier")]
    [PropertyAttributesProvider("PreAmpAttributesProvider")]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public SAHardware.OnOffToggleType saPreAmp_t
    {
      get 
      {
        if (_saPreAmp == true)
          return SAHardware.OnOffToggleType.On;
        else
          return SAHardware.OnOffToggleType.Off;
      }
      set
      {
        SAHardware.OnOffToggleType o = SAHardware.OnOffToggleType.Off;

        if (_saPreAmp == true)
          o = SAHardware.OnOffToggleType.On;

        if (value != o)
        {
          Host.SendChatMessage("SA_PA", ((value == SAHardware.OnOffToggleType.Off) ? false : true));
        }
      }
    }

    /// <summary>
    /// Like the other enum setters, this one filters only Error, so reselecting the current trace
    /// mode still sends SA_TT.
    /// </summary>
    [PropertyOrder(122)]
    [DisplayName("Trace 1 Mode")]
    [Description("The trace mode being measured")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public SAHardware.TraceType saTraceType
    {
      get { return _saTraceType; }
      set
      {
        if (value != SAHardware.TraceType.Error)
        {
          Host.SendChatMessage("SA_TT", value.ToString());
        }    
      }
    }

    /// <summary>
    /// ReadOnly(true) keeps the grid from editing this value, but code can still call the setter.
    /// The setter sends SA_TAC only when the count differs from the stored one and does not write
    /// the stored count.
    /// </summary>
    [PropertyOrder(126)]
    [DisplayName("Traces Averages (Averaging Only)")]
    [Description("The number of averages being used to compute the \"Average\" type of \"Trace Type\"")]
    [ReadOnly(true)]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public int saTraceAveragingCount
    {
      get
      {
        return _saTraceAveragingCount;
      }
      set
      {
        //Check if it changed
        if (value != _saTraceAveragingCount)
        {
          Host.SendChatMessage("SA_TAC", value);
        }
      }
    }

    /// <summary>
    /// Sends SA_DM with the enum member's name and skips Error.
    /// </summary>
    [PropertyOrder(128)]
    [DisplayName("Detection Mode")]
    [Description("The detection mode used to measure the received power")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public SAHardware.DetectionModeType saDetectionMode
    {
      get { return _saDetectionMode; }
      set
      {
        if (value != SAHardware.DetectionModeType.Error)
        {
          Host.SendChatMessage("SA_DM", value.ToString());
        }
      }
    }

    /// <summary>
    /// Read-only in the grid, like the averaging count; a change made from code sends SA_RC with
    /// the new bool only when it differs from the stored flag.
    /// </summary>
    [PropertyOrder(130)]
    [DisplayName("Run Continuous?")]
    [Description("True = running continuous\nFalse = single sweep mode")]
    [ReadOnly(true)]
    [Category("\t\t\t\tSpectrum Analyzer")]
    public bool saRunContinuous
    {
      get { return _saRunContinuous; }
      set
      {
        //Check if it changed
        if (value != _saRunContinuous)
        {
          Host.SendChatMessage("SA_RC", value);
        }
      }
    }
    
    #endregion
    
    #region Direction Finder

    /// <summary>
    /// The direction finder's hardware type and status come from the DF Type and DF Status columns
    /// of the host row.
    /// </summary>
    [PropertyOrder(205)]
    [DisplayName("Hardware Type")]
    [Description("The type of direction finder connected at the node")]
    [ReadOnly(true)]
    [Category("\t\t\tDirection Finder")]
    public string dfHardware
    {
      get
      {
        return Host.DataSetRow["DF Type"].ToString();
      }
    }

    [PropertyOrder(206)]
    [DisplayName("Status")]
    [Description("The connection status of the direction finder connected at the node")]
    [ReadOnly(true)]
    [Category("\t\t\tDirection Finder")]
    public string dfStatus
    {
      get
      {
        return Host.DataSetRow["DF Status"].ToString();       
      }
    }

    [PropertyOrder(210)]
    [DisplayName("Frequency")]
    [Description("The tuned frequency")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Editor(typeof(NodeSettings.FrequencyPadTypeEditor), typeof(UITypeEditor))]
    [Category("\t\t\tDirection Finder")]
    public String dfFrequency
    {
      get { return _dfFrequency.ToString(); }
      set
      {
        //Check if it changed
        if (value != StringUtils.ExtractDoubleFromString(_dfFrequency.ToString()).ToString())
        {
          Host.SendChatMessage("DF_F", Convert.ToDouble(value));
        }
      }
    }
        
    /// <summary>
    /// The three direction finder enum setters send DF_RM, DF_IT and DF_AO with the member's name
    /// and skip only Error, so an unchanged selection is sent again.
    /// </summary>
    [PropertyOrder(211)]
    [DisplayName("Receiver Mode")]
    [Description("The demodulation mode of the receiver (should match the signal-type of the tuned frequency)")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Category("\t\t\tDirection Finder")]
    public DFHardware.ReceiverModeType dfReceiverMode
    {
      get { return _dfReceiverMode; }
      set 
      {
        if (value != DFHardware.ReceiverModeType.Error)
        {
          Host.SendChatMessage("DF_RM", value.ToString());
        }    
      }
    }

    [PropertyOrder(212)]
    [DisplayName("Integration Time")]
    [Description("The bearing integration time of the receiver in milliseconds")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Category("\t\t\tDirection Finder")]
    public DFHardware.IntegrationTimeType dfIntegrationTime
    {
      get { return _dfIntegrationTime; }
      set
      {
        if (value != DFHardware.IntegrationTimeType.Error)
        {
          Host.SendChatMessage("DF_IT", value.ToString());
        }    
      }    
    }
       
    [PropertyOrder(213)]
    [DisplayName("Antenna Orientation")]
    [Description("Normal = Ground/Antenna\nInverted = Airplane")]    
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Category("\t\t\tDirection Finder")]
    public DFHardware.AntennaOrientationType dfAntennaOrientation
    {
      get { return _dfAntennaOrientation; }
      set
      {
        if (value != DFHardware.AntennaOrientationType.Error)
        {
          Host.SendChatMessage("DF_AO", value.ToString());
        }    
      }                
    }    

    #endregion

    #region Radio Receiver

    /// <summary>
    /// The receiver's hardware type and status read the RX Type and RX Status columns.
    /// </summary>
    [PropertyOrder(405)]
    [DisplayName("Hardware Type")]
    [Description("The type of radio receiver connected at the node")]
    [ReadOnly(true)]
    [Category("\t\tRadio Receiver")]
    public string rxHardware
    {
      get
      {
        return Host.DataSetRow["RX Type"].ToString();
      }
    }

    [PropertyOrder(406)]
    [DisplayName("Status")]
    [Description("The connection status of the radio receiver connected at the node")]
    [ReadOnly(true)]
    [Category("\t\tRadio Receiver")]
    public string rxStatus
    {
      get
      {
        return Host.DataSetRow["RX Status"].ToString();
      }
    }

    /// <summary>
    /// The tuned frequency follows the same double comparison and sends RX_F.
    /// </summary>
    [PropertyOrder(409)]
    [DisplayName("Tuned Frequency")]
    [Description("The tuned frequency")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Editor(typeof(NodeSettings.FrequencyPadTypeEditor), typeof(UITypeEditor))]
    [Category("\t\tRadio Receiver")]
    public string rxTunedFrequency
    {
      get { return _rxTunedFrequency.ToString(); }
      set
      {
        //Check if it changed
        if (value != StringUtils.ExtractDoubleFromString(_rxTunedFrequency.ToString()).ToString())
        {
          Host.SendChatMessage("RX_F", Convert.ToDouble(value));
        }         
      }
    }

    /// <summary>
    /// Skips only the Error demodulation mode and otherwise sends RX_RM with the member name.
    /// </summary>
    [PropertyOrder(411)]
    [DisplayName("Receiver Mode")]
    [Description("The demodulation mode of the receiver (should match the signal-type of the tuned frequency)")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Category("\t\tRadio Receiver")]
    public RXHardware.DemodModeType rxReceiverMode 
    {
      get { return _rxReceiverMode; }
      set
      {
        if (value != RXHardware.DemodModeType.Error)
        {
          Host.SendChatMessage("RX_RM", value.ToString());
        }         
      }
    }

    /// <summary>
    /// Unlike most enum setters here, this one has no Error check and compares with the stored
    /// bandwidth instead, sending RX_BW with the member name only on a change.
    /// </summary>
    [PropertyOrder(414)]
    [DisplayName("Bandwidth")]
    [Description("The IF bandwidth of the receiver. \r\nNote: Not all bandwidths are available for a particular modulation mode.")]
    [Category("\t\tRadio Receiver")]
    public RXHardware.BandwidthType rxBandwidth
    {
      get { return _rxBandwidth;  }
      set
      { 
        //Check if it changed
        if (value != _rxBandwidth)
        {
          Host.SendChatMessage("RX_BW", value.ToString());
        }         
      }
    }

    /// <summary>
    /// The setter does not clamp to the 0 to 100 range given in the description; it sends RX_SQ
    /// with any integer that differs from the stored setting.
    /// </summary>
    [PropertyOrder(412)]
    [DisplayName("RF Squelch Setting")]
    [Description("The integer based squelch setting (0-100)")]
    [PropertyAttributesProvider("RecordingModeAttributesProvider")]
    [Editor(typeof(NodeSettings.SliderTypeEditor), typeof(UITypeEditor))]
    [Category("\t\tRadio Receiver")]
    public int rxRFSquelchSetting
    {
      get { return _rxRFSquelchSetting; }
      set
      {
        //Check if it changed
        if (value != _rxRFSquelchSetting)
        {
          Host.SendChatMessage("RX_SQ", value);
        }        
      }
    }
    #endregion

    #region Digital MultiMeter

    /// <summary>
    /// The multimeter and GPS entries only report status: they read the DMM and GPS Type and Status
    /// columns and have no settings to send.
    /// </summary>
    [PropertyOrder(506)]
    [DisplayName("Hardware Type")]
    [Description("The type of digital multimeter connected at the node")]
    [ReadOnly(true)]
    [Category("\tDigital Multimeter")]
    public string dmmHardware
    {
      get
      {
        return Host.DataSetRow["DMM Type"].ToString();
      }
    }

    [PropertyOrder(507)]
    [DisplayName("Status")]
    [Description("The connection status of the digital multimeter connected at the node")]
    [ReadOnly(true)]
    [Category("\tDigital Multimeter")]
    public string dmmStatus
    {
      get
      {
        return Host.DataSetRow["DMM Status"].ToString();        
      }
    }

    #endregion

    #region Global Position System

    [PropertyOrder(305)]
    [DisplayName("Hardware Type")]
    [Description("The type of GPS connected at the node")]
    [ReadOnly(true)]
    [Category("\tGPS")]
    public string gpsHardware
    {
      get
      {
        return Host.DataSetRow["GPS Type"].ToString();
      }
    }

    [PropertyOrder(306)]
    [DisplayName("Status")]
    [Description("The connection status of the GPS connected at the node")]
    [ReadOnly(true)]
    [Category("\tGPS")]
    public string gpsStatus
    {
      get
      {
        return Host.DataSetRow["GPS Status"].ToString();
      }
    }

    #endregion    
    #endregion

    #region PROPERTY ATTRIBUTE PROVIDERS
    /// <summary>
    /// Property to make the entire grid read only, i.e. while in recording mode
    /// </summary>
    [Browsable(false)]
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Each property whose PropertyAttributesProvider attribute names this method gets IsReadOnly
    /// copied onto it, so setting IsReadOnly locks all of those properties together.
    /// </summary>
    public void RecordingModeAttributesProvider(PropertyAttributes attributes)
    {
      attributes.IsReadOnly = IsReadOnly;
    }

    /// <summary>
    /// Attenuation is locked when either its own flag or the grid-wide IsReadOnly is set, and it is
    /// hidden entirely when attenuationSettingIsVisible is false.
    /// </summary>
    public void AttenuationAttributesProvider(PropertyAttributes attributes)
    {
      attributes.IsReadOnly = (attenuationSettingIsReadOnly || IsReadOnly);
      attributes.IsBrowsable = attenuationSettingIsVisible;
    }

    /// <summary>
    /// The pre-amp only gets a lock rule; unlike attenuation, its visibility is left unchanged.
    /// </summary>
    public void PreAmpAttributesProvider(PropertyAttributes attributes)
    {
      attributes.IsReadOnly = (preAmpSettingIsReadOnly || IsReadOnly);
    }
    #endregion
  }
}
