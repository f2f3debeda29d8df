/*
 * A Windows Forms user control that stores direction-finder settings and readings in plain backing
 * fields, and hands receiver connection to one static interface object shared by all instances.
 * Public virtual properties hold the settings callers see: antenna orientation, bandwidth,
 * frequency, hardware, integration time, receiver mode, squelch, gain, VATN and attenuation.
 * Internal properties hold a parallel "Internal" set, plus bearing, heading, quality, signal level
 * and the last received data. No accessor validates, converts or raises an event; each only reads
 * or writes its field. Connect, Disconnect, InitialPropertyReset and EnableHardwareButtons have
 * fixed or empty bodies here, and derived controls can override them because they are virtual.
 */
using System;
using System.ComponentModel;
using DF_Hardware = GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFHardware;
using System.Drawing;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
  public class DirectionFinderControl : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Static, so every control instance shares this one object, created when the type is first
    /// initialized. ReceiverConnect goes through its Hardware member, so all controls share one
    /// connection path.
    /// </summary>
    public static Classes.DFInterface HardwareInterface = new Classes.DFInterface();

    /// <summary>
    /// Designer container. Dispose checks it for null, because InitializeComponent here never
    /// creates it.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private double _Bearing;

    /// <summary>
    /// Backing fields for the public settings. They are set only through the public properties
    /// below.
    /// </summary>
    private DF_Hardware.AntennaOrientationType _AntennaOrientation;
    private double _Bandwidth;
    private double _Frequency;
    private DF_Hardware.HardwareType _Hardware;
    private DF_Hardware.IntegrationTimeType _IntegrationTime;
    private DF_Hardware.ReceiverModeType _ReceiverMode;
    private int _SignalSquelch;

    private double _Heading;

    /// <summary>
    /// A separate internal copy of the same settings. Nothing in this class copies values between
    /// the public and internal sets, so the two sets can hold different values.
    /// </summary>
    private DF_Hardware.AntennaOrientationType _InternalAntennaOrientation;
    private double _InternalBandwidth;
    private double _InternalFrequency;
    private DF_Hardware.HardwareType _InternalHardware;
    private DF_Hardware.IntegrationTimeType _InternalIntegrationTime;
    private DF_Hardware.ReceiverModeType _InternalReceiverMode;
    private int _InternalSignalSquelch;
    private int _Quality;
    private GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFData _ReceivedDFData;
    private double _RelativeBearing;
    private int _SignalLevel;
    private int _Gain;
    private int _VATN;
    private bool _RxAttenuation;


    private int _InternalGain;
    private int _InternalVATN;
    private bool _InternalRxAttenuation;

    public DirectionFinderControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Inside this class, this nested delegate hides System.EventHandler. SettingsChanged therefore
    /// uses this type, and its handlers receive ChangeSettingsEventArgs instead of plain EventArgs.
    /// </summary>
    public delegate void EventHandler(object sender, Classes.ChangeSettingsEventArgs e);

    public delegate void RFIMarkerEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// Description and Category set how the event appears in the designer's Properties window,
    /// grouped under the named category.
    /// </summary>
    [Description("Direction Finder Settings Were Changed"), Category("Spectrum Tools")]
    public virtual event EventHandler SettingsChanged;

    public virtual DF_Hardware.AntennaOrientationType AntennaOrientation
    {
      get
      {
        return _AntennaOrientation;
      }
      set
      {
        _AntennaOrientation = value;
      }
    }

    public virtual double Bandwidth
    {
      get
      {
        return _Bandwidth;
      }
      set
      {
        _Bandwidth = value;
      }
    }

    public virtual double Frequency
    {
      get
      {
        return _Frequency;
      }
      set
      {
        _Frequency = value;
      }
    }

    public virtual DF_Hardware.HardwareType Hardware
    {
      get
      {
        return _Hardware;
      }
      set
      {
        _Hardware = value;
      }
    }

    public virtual DF_Hardware.IntegrationTimeType IntegrationTime
    {
      get
      {
        return _IntegrationTime;
      }
      set
      {
        _IntegrationTime = value;
      }
    }

    public virtual DF_Hardware.ReceiverModeType ReceiverMode
    {
      get
      {
        return _ReceiverMode;
      }
      set
      {
        _ReceiverMode = value;
      }
    }

    public virtual int SignalSquelch
    {
      get
      {
        return _SignalSquelch;
      }
      set
      {
        _SignalSquelch = value;
      }
    }
        
        /// <summary>
        /// Gain, VATN and RxAttenuation follow the same plain field pattern as the settings above,
        /// and have internal counterparts further down.
        /// </summary>
        public virtual int Gain
        {
            get
            {
                return this._Gain;
            }
            set
            {
                this._Gain = value;
            }
        }

        public virtual int VATN
        {
            get
            {
                return this._VATN;
            }
            set
            {
                this._VATN = value;
            }
        }

        public virtual bool RxAttenuation
        {
            get
            {
                return this._RxAttenuation;
            }
            set
            {
                this._RxAttenuation = value;
            }
        }

    /// <summary>
    /// Internal, so only code in the same assembly can read or set the measured values that start
    /// here.
    /// </summary>
    internal virtual double Bearing
    {
      get
      {
        return _Bearing;
      }
      set
      {
        _Bearing = value;
      }
    }

    internal virtual double Heading
    {
      get
      {
        return _Heading;
      }
      set
      {
        _Heading = value;
      }
    }

    internal virtual DF_Hardware.AntennaOrientationType InternalAntennaOrientation
    {
      get
      {
        return _InternalAntennaOrientation;
      }
      set
      {
        _InternalAntennaOrientation = value;
      }
    }

    internal virtual double InternalBandwidth
    {
      get
      {
        return _InternalBandwidth;
      }
      set
      {
        _InternalBandwidth = value;
      }
    }

    internal virtual double InternalFrequency
    {
      get
      {
        return _InternalFrequency;
      }
      set
      {
        _InternalFrequency = value;
      }
    }

    internal virtual DF_Hardware.HardwareType InternalHardware
    {
      get
      {
        return _InternalHardware;
      }
      set
      {
        _InternalHardware = value;
      }
    }

    internal virtual DF_Hardware.IntegrationTimeType InternalIntegrationTime
    {
      get
      {
        return _InternalIntegrationTime;
      }
      set
      {
        _InternalIntegrationTime = value;
      }
    }

    internal virtual DF_Hardware.ReceiverModeType InternalReceiverMode
    {
      get
      {
        return _InternalReceiverMode;
      }
      set
      {
        _InternalReceiverMode = value;
      }
    }

    internal virtual int InternalSignalSquelch
    {
      get
      {
        return _InternalSignalSquelch;
      }
      set
      {
        _InternalSignalSquelch = value;
      }
    }

    internal virtual int Quality
    {
      get
      {
        return _Quality;
      }
      set
      {
        _Quality = value;
      }
    }

    /// <summary>
    /// Holds a reference to whatever DFData object was last assigned. The setter takes the value as
    /// given and does not check it for null.
    /// </summary>
    internal virtual GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware.DFData ReceivedDFData
    {
      get
      {
        return _ReceivedDFData;
      }
      set
      {
        _ReceivedDFData = value;
      }
    }

    internal virtual double RelativeBearing
    {
      get
      {
        return _RelativeBearing;
      }
      set
      {
        _RelativeBearing = value;
      }
    }

    internal virtual int SignalLevel
    {
      get
      {
        return _SignalLevel;
      }
      set
      {
        _SignalLevel = value;
      }
    }

    internal virtual int InternalGain
    {
      get
      {
        return _InternalGain;
      }
      set
      {
        _InternalGain = value;
      }
    }

    internal virtual int InternalVATN
    {
      get
      {
        return _InternalVATN;
      }
      set
      {
        _InternalVATN = value;
      }
    }

    internal virtual bool InternalRxAttenuation
    {
      get
      {
        return _InternalRxAttenuation;
      }
      set
      {
        _InternalRxAttenuation = value;
      }
    }


    /// <summary>
    /// Passes both arguments straight to the shared interface's hardware and returns its result
    /// unchanged. The driver type comes from the receiver hardware namespace, not from the DF
    /// hardware enums used by the properties.
    /// </summary>
    public virtual bool ReceiverConnect(RadioReceiver.Hardware.RXHardware.HardwareType Driver, string Address)
    {
      return HardwareInterface.Hardware.ReceiverConnect(Driver, Address);
    }

    /// <summary>
    /// Returns true for any name, including null, and contacts no hardware. Overrides supply real
    /// behavior.
    /// </summary>
    public virtual bool Connect(string name)
    {
      return true;
    }

    public virtual void Disconnect()
    {
    }

    public virtual void InitialPropertyReset()
    {
    }
    internal virtual void EnableHardwareButtons(bool value)
    {
    }

    /// <summary>
    /// Raises SettingsChanged with the argument "Test". The event is invoked without a null check,
    /// so at least one handler must be attached, otherwise the call throws NullReferenceException.
    /// </summary>
    void TestEvents()
    {
      SettingsChanged(this, new Classes.ChangeSettingsEventArgs("Test"));
    }

    /// <summary>
    /// Standard dispose pattern. Managed components are released only when disposing is true, and
    /// the base control is disposed in every case.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup. SuspendLayout and ResumeLayout(false) batch the property changes without
    /// forcing an immediate layout pass. Font-based autoscaling with a 6x13 base lets the control
    /// resize when the system font differs.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "DirectionFinderControl";
      this.ResumeLayout(false);
    }
  }
}
