/*
 * Combines a DMMView that holds the reading history and a ButtonPanel, laid out in a two-column
 * table. The constructor subscribes to every page's InputButtonPressed event. Event_PageChanged
 * turns the command string in each event into a setting on the view, or into a SettingsChanged
 * event for the lock commands. The Hardware setter builds the hardware object, wires its DataReady
 * to HardwareInterface.UpdateInfo and its errors to Hardware_ErrorOccured, and passes the type to
 * HardwareInterface. Setting Datapoints appends a reading unless a history row already has the
 * same timestamp. Disconnect unhooks the hardware, closes its handle and resets back to None.
 */
namespace GARMETIX.Spectrum.DFTools.DMM.Controls
{
  using GARMETIX.Spectrum.DFTools.DMM.Classes;
  using GARMETIX.Spectrum.DFTools.DMM.Controls.NavigationPages;
  using GARMETIX.Spectrum.DFTools.DMM.Hardware;
  using log4net;
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;

  public class DMMControlFull : UserControl
  {
    private static readonly ILog Logger = LogManager.GetLogger("DMM");
    private DMMHardware.HardwareType _hardware;
    private DMMData _dmmData;
    private DMMHardware.DMMModes _dmmMode;
    private List<DMMHardware.DMMChannels> _avchannels;
    private List<DMMHardware.DMMChannels> _enchannels;
    private Dictionary<DMMHardware.DMMChannels, DMMChanConfig> _chanStd;
    private DateTime _addedTime;
    internal DMMHardware.DMMChannels MarkerChannel;
    private bool _buttonsEnabled;
    private bool _lock;
    public bool IsRecording;
    private IContainer components;
    private TableLayoutPanel tableLayoutMain;
    private DMMView dmmView1;
    private ButtonPanel buttonPanel1;
    public DMMInterface HardwareInterface = new DMMInterface();
    public event DMMControlFull.EventHandler SettingsChanged;

    internal virtual DMMHardware.HardwareType InternalHardware { get; set; }

    [Category("DMM Appearance")]
    [Browsable(true)]
    public bool ButtonsEnabled
    {
      get
      {
        return this._buttonsEnabled;
      }
      // Toggling changes the width of the second table column between 80 and 0, which shows or
      // hides the button panel, and the minimum width changes to match (450 or 380).
      set
      {
        if (this._buttonsEnabled == value)
          return;
        this._buttonsEnabled = value;
        if (this._buttonsEnabled)
        {
          this.MinimumSize = new Size(450, 270);
          this.tableLayoutMain.ColumnStyles[1].Width = 80f;
        }
        else
        {
          this.MinimumSize = new Size(380, 270);
          this.tableLayoutMain.ColumnStyles[1].Width = 0.0f;
        }
      }
    }

    [Browsable(true)]
    [Category("DMM")]
    public bool Lock
    {
      get
      {
        return this._lock;
      }
      set
      {
        this._lock = value;
      }
    }

    [Browsable(true)]
    [Category("DMM Hardware")]
    public DMMHardware.HardwareType Hardware
    {
      get
      {
        return this._hardware;
      }
      // Unlisted types fall through to default and are stored as None. Only Fluke19xx gets event
      // wiring, and it also enables button0 on the DMMMain page.
      set
      {
        switch (value)
        {
          case DMMHardware.HardwareType.None:
            this.HardwareInterface.Hardware = new DMMHardware();
            break;
          case DMMHardware.HardwareType.Fluke19xx:
            Fluke19xx fluke19xx = new Fluke19xx();
            fluke19xx.Type = value;
            // Removing each handler before adding it keeps at most one subscription of each
            // handler on this instance.
            fluke19xx.DataReady -= new DMMHardware.EventHandler(this.HardwareInterface.UpdateInfo);
            fluke19xx.DataReady += new DMMHardware.EventHandler(this.HardwareInterface.UpdateInfo);
            fluke19xx.ErrorOccured -= new DMMHardware.ErrorHandler(this.Hardware_ErrorOccured);
            fluke19xx.ErrorOccured += new DMMHardware.ErrorHandler(this.Hardware_ErrorOccured);
            ((DMMMain) this.buttonPanel1.FindPage("DMMMain")).button0.Enabled = true;
            this.HardwareInterface.Hardware = fluke19xx;
            break;
          default:
            // Reassigning value makes both SetHardwareType and _hardware record None rather than
            // the unsupported type.
            value = DMMHardware.HardwareType.None;
            this.HardwareInterface.Hardware = new DMMHardware();
            break;
        }
        this.HardwareInterface.SetHardwareType(value);
        this._hardware = value;
      }
    }

    [Category("Added Time")]
    [Browsable(true)]
    internal DateTime AddedTime
    {
      get
      {
        return this._addedTime;
      }
      set
      {
        if (!(this._addedTime != value))
          return;
        this._addedTime = value;
      }
    }

    [Browsable(true)]
    [Category("Meters")]
    internal DMMData Datapoints
    {
      get
      {
        return this._dmmData;
      }
      // The value must not be null, since its AddedTime is read. _addedTime is copied before
      // addVoltageToHistory runs because that method checks for duplicates using the field, not
      // data.AddedTime.
      set
      {
        if (this._dmmData == value)
          return;
        this._dmmData = value;
        this._addedTime = value.AddedTime;
        this.addVoltageToHistory(this._dmmData, false);
      }
    }

    [Browsable(true)]
    [Category("Modes")]
    internal DMMHardware.DMMModes DMMMode
    {
      get
      {
        return this._dmmMode;
      }
      set
      {
        if (this._dmmMode == value)
          return;
        this._dmmMode = value;
      }
    }

    [Category("Channels")]
    [Browsable(true)]
    internal Dictionary<DMMHardware.DMMChannels, DMMChanConfig> ChannelStd
    {
      get
      {
        return this._chanStd;
      }
      set
      {
        if (this._chanStd == value)
          return;
        this._chanStd = value;
        // Replacing the dictionary reconfigures the view's channels. Changing the same dictionary
        // in place does not, because the reference check returns early.
        this.dmmView1.configure(this._chanStd);
      }
    }

    [Browsable(true)]
    [Category("Channels")]
    internal List<DMMHardware.DMMChannels> AvailableChannels
    {
      get
      {
        return this._avchannels;
      }
      set
      {
        if (this._avchannels == value)
          return;
        this._avchannels = value;
      }
    }

    [Category("Channels")]
    [Browsable(true)]
    internal List<DMMHardware.DMMChannels> EnabledChannels
    {
      get
      {
        return this._enchannels;
      }
      set
      {
        if (this._enchannels == value)
          return;
        this._enchannels = value;
      }
    }

    public DMMControlFull()
    {
      // InitializeComponent must run first so that buttonPanel1 and its pages exist before they
      // are subscribed to.
      this.InitializeComponent();
      this.HardwareInterface.AddControl(this);
      foreach (ButtonPage page in this.buttonPanel1.Pages)
        page.InputButtonPressed += new ButtonPage.EventHandler(this.Event_PageChanged);
    }

    /// <summary>
    /// Bulk path that adds every item with no timestamp check, then recalculates the trip lines
    /// once.
    /// </summary>
    public void AddVoltagesToHistory(List<DMMData> data)
    {
      this.dmmView1.AddVoltages(data);
      this.dmmView1.UpdateCalculatedtripLines();
    }

    /// <summary>
    /// Scans DataHistory for any row whose DateTime equals _addedTime and adds nothing on a match.
    /// For example, two Datapoints values that carry the same AddedTime add only one row.
    /// </summary>
    private void addVoltageToHistory(DMMData data, bool playbackmode)
    {
      try
      {
        DateTime time = this._addedTime;
        if (this.dmmView1.DataHistory.AsEnumerable().Where<DataRow>(myRow => myRow.Field<DateTime>("DateTime") == time).ToArray<DataRow>().Length != 0)
          return;
        this.dmmView1.AddVoltage(data);
        this.dmmView1.UpdateCalculatedtripLines();
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// Commands are matched by exact string. NONE and any unrecognised string do nothing. The
    /// HISTORYLENGTH commands set the length to 30, 60, 90 or 120.
    /// </summary>
    private void Event_PageChanged(object sender, PropertyChangedEventArgs e)
    {
      string propertyName = e.PropertyName;
      if (propertyName == "NONE")
        return;
      if (propertyName == "CLEARHISTORY")
      {
        this.dmmView1.ClearHistory();
      }
      else
      {
        if (propertyName == "PAUSE")
        {
          this.dmmView1.Paused = true;
          return;
        }
        if (propertyName == "UNPAUSE")
        {
          this.dmmView1.Paused = false;
          return;
        }
        if (propertyName == "SHOWMARKERS")
        {
          this.dmmView1.MeasurementsVisible = true;
          return;
        }
        if (propertyName == "HIDEMARKERS")
        {
          this.dmmView1.MeasurementsVisible = false;
          return;
        }
        if (propertyName == "HISTORYLENGTH30")
        {
          this.dmmView1.HistoryLength = 30;
          return;
        }
        if (propertyName == "HISTORYLENGTH60")
        {
          this.dmmView1.HistoryLength = 60;
          return;
        }
        if (propertyName == "HISTORYLENGTH90")
        {
          this.dmmView1.HistoryLength = 90;
          return;
        }
        if (propertyName == "HISTORYLENGTH120")
        {
          this.dmmView1.HistoryLength = 120;
          return;
        }
        // UNLOCK checks and disables button5 on the main page and then raises SettingsChanged with
        // "Unlock". LOCK does the reverse and raises "Lock".
        if (propertyName == "UNLOCK")
        {
          DMMMain page = (DMMMain) this.buttonPanel1.FindPage("DMMMain");
          page.button5.Checked = true;
          page.button5.Enabled = false;
          this.SettingsChanged(this, new ChangeSettingsEventArgs("Unlock"));
        }
        else
        {
          if (!(propertyName == "LOCK"))
            return;
          DMMMain page = (DMMMain) this.buttonPanel1.FindPage("DMMMain");
          page.button5.Checked = false;
          page.button5.Enabled = true;
          this.SettingsChanged(this, new ChangeSettingsEventArgs("Lock"));
        }
      }
    }

    /// <summary>
    /// A critical fault runs Disconnect on the UI thread through Invoke. Other faults only make an
    /// empty Invoke when called off the UI thread, which waits for the UI thread to process it.
    /// Both cases then log a warning.
    /// </summary>
    private void Hardware_ErrorOccured(object sender, FaultEventArgs e)
    {
      if (e.fault == FaultConditions.Critical)
      {
        this.Invoke(new MethodInvoker(() => this.Disconnect()));
      }
      else
      {
        if (this.InvokeRequired)
          this.Invoke(new MethodInvoker(() => {}));
      }
      DMMControlFull.Logger.Warn("Equipment Error: " + e.fault + " | " + e.message);
    }

    public bool Connect(string name)
    {
      // Pumps pending UI messages before the connection attempt.
      Application.DoEvents();
      return this.HardwareInterface.Connect(name);
    }

    public void Disconnect()
    {
      // Unhooks DataReady from the current hardware before its handle is closed.
      // InitialPropertyReset then installs a plain DMMHardware.
      this.HardwareInterface.Hardware.DataReady -= new DMMHardware.EventHandler(this.HardwareInterface.UpdateInfo);
      this.HardwareInterface.HardwareHandle.Close();
      this.InitialPropertyReset();
    }

    public void InitialPropertyReset()
    {
      // Goes through the Hardware setter so that HardwareInterface also receives a new DMMHardware
      // and the None type.
      this.Hardware = DMMHardware.HardwareType.None;
      try
      {
        // Any exception from Invoke, for example when the control has no window handle yet, is
        // ignored so the reset still completes.
        this.Invoke(new MethodInvoker(() => this.dmmView1.ClearHistory()));
      }
      catch
      {
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
      this.dmmView1 = new GARMETIX.Spectrum.DFTools.DMM.Controls.DMMView();
      this.buttonPanel1 = new GARMETIX.Spectrum.DFTools.DMM.Controls.ButtonPanel();
      this.tableLayoutMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutMain
      // 
      this.tableLayoutMain.ColumnCount = 2;
      this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
      this.tableLayoutMain.Controls.Add(this.buttonPanel1, 1, 0);
      this.tableLayoutMain.Controls.Add(this.dmmView1, 0, 0);
      this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutMain.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutMain.Name = "tableLayoutMain";
      this.tableLayoutMain.RowCount = 1;
      this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutMain.Size = new System.Drawing.Size(427, 270);
      this.tableLayoutMain.TabIndex = 0;
      // 
      // dmmView1
      // 
      this.dmmView1.AutoSize = true;
      this.dmmView1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.dmmView1.BackColor = System.Drawing.Color.White;
      this.dmmView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dmmView1.Location = new System.Drawing.Point(3, 3);
      this.dmmView1.Name = "dmmView1";
      this.dmmView1.Paused = false;
      this.dmmView1.Size = new System.Drawing.Size(341, 264);
      this.dmmView1.TabIndex = 1;
      // 
      // buttonPanel1
      // 
      this.buttonPanel1.BackColor = System.Drawing.Color.White;
      this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonPanel1.Location = new System.Drawing.Point(348, 1);
      this.buttonPanel1.Margin = new System.Windows.Forms.Padding(1);
      this.buttonPanel1.Name = "buttonPanel1";
      this.buttonPanel1.Size = new System.Drawing.Size(78, 268);
      this.buttonPanel1.TabIndex = 2;
      // 
      // DMMControlFull
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutMain);
      this.Name = "DMMControlFull";
      this.Size = new System.Drawing.Size(427, 270);
      this.tableLayoutMain.ResumeLayout(false);
      this.tableLayoutMain.PerformLayout();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Signature of SettingsChanged, which carries the "Lock" or "Unlock" text in
    /// ChangeSettingsEventArgs.
    /// </summary>
    public delegate void EventHandler(object sender, ChangeSettingsEventArgs e);
  }
}
