/*
 * Shows a speed as a two-digit readout in a seven-segment style font that is loaded from an
 * embedded resource. The constructor copies the font bytes into unmanaged memory, registers them
 * with a private GDI+ font collection and builds two italic fonts from it. Dispose later releases
 * those fonts, the collection and the memory. Setting CurrentSpeed triggers a repaint, and OnPaint
 * clamps the value, draws it, and picks colors and label from SpeedThreshold and SpeedLimit.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Text;
  using System.Resources;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;
  using GARMETIX.Spectrum.DFTools.Properties;

  public class Speedometer : Control
  {
    private System.ComponentModel.IContainer components;
    [DllImport("gdi32.dll")]
    private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);
    private Pen BorderPen;
    private SolidBrush BackColorBrush;
    /// <summary>
    /// Dark gray used to draw "88" under the live digits, so every segment position stays faintly
    /// visible behind the lit ones.
    /// </summary>
    private SolidBrush PhantomColorBrush = new SolidBrush(Color.FromArgb(50, 50, 50));
    private SolidBrush OverThresholdColorBrush = new SolidBrush(Color.Lime);
    private SolidBrush UnderThresholdColorBrush = new SolidBrush(Color.Red);
    private Font DigitalFontSpeed;
    private Font DigitalFontLabel;
    private int currentSpeed;
    private bool transparentBG;
    private PrivateFontCollection PFCollection = new PrivateFontCollection();
    private IntPtr digitalFontMemory = IntPtr.Zero;
    public int CurrentSpeed
    {
      get => this.currentSpeed;
      set
      {
        // No range check here; OnPaint clamps the value to 0–99 when it next paints.
        this.currentSpeed = value;
        this.Invalidate();
      }
    }

    public int SpeedLimit { get; set; }

    public int SpeedThreshold { get; set; }

    [Category("Properties"), Description("Whether the text will be drawn with transparent background or not.")]
    public bool TransparentBackground
    {
      get => this.transparentBG;
      // The pen and brush take BackColor as it is at this moment, so a later BackColor change
      // shows only after this property is set again.
      set
      {
        this.transparentBG = value;
        if (this.transparentBG)
        {
          // Color.Empty has zero alpha, so the border and fill drawn with these paint nothing.
          this.BorderPen = new Pen(Color.Empty, 0.0f);
          this.BackColorBrush = new SolidBrush(Color.Empty);
        }
        else
        {
          this.BorderPen = new Pen(this.BackColor, 0.0f);
          this.BackColorBrush = new SolidBrush(this.BackColor);
        }
      }
    }

    public Speedometer()
    {
      this.InitializeComponent();
      this.DoubleBuffered = true;
      this.TransparentBackground = true;
      byte[] resourceBytes = Resources.digital_7_Mono;
      IntPtr ptrDigitalFont = Marshal.AllocCoTaskMem(resourceBytes.Length);
      Marshal.Copy(resourceBytes, 0, ptrDigitalFont, resourceBytes.Length);
      uint pcFonts = 0;
      this.PFCollection.AddMemoryFont(ptrDigitalFont, Resources.digital_7_Mono.Length);
      // gdi32 exists on Windows only; elsewhere GDI+ draws from the private collection alone.
      if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        AddFontMemResourceEx(ptrDigitalFont, (uint) Resources.digital_7_Mono.Length, IntPtr.Zero, ref pcFonts);
      // The collection reads the font from this memory, so it is kept until Dispose.
      this.digitalFontMemory = ptrDigitalFont;
      // Index 0 is the font added above, the only one in this collection.
      FontFamily PrivateFont = this.PFCollection.Families[0];
      this.DigitalFontSpeed = new Font(PrivateFont, 55f, FontStyle.Italic);
      this.DigitalFontLabel = new Font(PrivateFont, 17f, FontStyle.Italic);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      float width = (float) this.Size.Width;
      float height = (float) this.Size.Height;
      e.Graphics.DrawRectangle(this.BorderPen, 0.0f, 0.0f, width, height);
      e.Graphics.FillRectangle((Brush) this.BackColorBrush, 0.0f, 0.0f, width, height);
      e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
      // For example, 120 becomes 99 and -5 becomes 0; the assignments go through the CurrentSpeed
      // setter.
      if (this.CurrentSpeed > 99)
      {
        this.CurrentSpeed = 99;
      }
      else if (this.CurrentSpeed < 0)
      {
        this.CurrentSpeed = 0;
      }
      // Drawn first, at the same position and in the same font as the real digits, so those
      // overlay it exactly.
      e.Graphics.DrawString("88", this.DigitalFontSpeed, (Brush) this.PhantomColorBrush, 4f, -7f, StringFormat.GenericTypographic);
      // With threshold 20 and limit 60: at 45 the digits and MPH are lime; at 70 the digits are
      // lime and a red SLOW! replaces MPH; at 15 or 20 both are red, because equal to the
      // threshold counts as under.
      if (this.CurrentSpeed > this.SpeedThreshold)
      {
        e.Graphics.DrawString(FormatInt(this.CurrentSpeed, 2), this.DigitalFontSpeed, (Brush) this.OverThresholdColorBrush, 4f, -7f, StringFormat.GenericTypographic);
        if (this.CurrentSpeed <= this.SpeedLimit)
          e.Graphics.DrawString("MPH", this.DigitalFontLabel, (Brush) this.OverThresholdColorBrush, 23f, 53f, StringFormat.GenericTypographic);
        else
          e.Graphics.DrawString("SLOW!", this.DigitalFontLabel, (Brush) this.UnderThresholdColorBrush, 13f, 53f, StringFormat.GenericTypographic);
      }
      else
      {
        e.Graphics.DrawString(FormatInt(this.CurrentSpeed, 2), this.DigitalFontSpeed, (Brush) this.UnderThresholdColorBrush, 4f, -7f, StringFormat.GenericTypographic);
        e.Graphics.DrawString("MPH", this.DigitalFontLabel, (Brush) this.UnderThresholdColorBrush, 23f, 53f, StringFormat.GenericTypographic);
      }
    }

    /// <summary>
    /// Left-pads with spaces up to intTotalsize characters and returns longer text unchanged, so 7
    /// gives " 7" and 42 gives "42".
    /// </summary>
    private static string FormatInt(int intVal, int intTotalsize)
    {
      string str = "";
      if (intVal.ToString().Length < intTotalsize)
      {
        for (int index = 0; index < intTotalsize - intVal.ToString().Length; ++index)
          str += " ";
        str += intVal.ToString();
      }
      else
        str = intVal.ToString();
      return str;
    }

    /// <summary>
    /// The fonts are disposed before the collection they come from, and the memory is freed last;
    /// zeroing the pointer keeps a second Dispose from freeing it again.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      if (disposing)
      {
        this.DigitalFontSpeed.Dispose();
        this.DigitalFontLabel.Dispose();
        this.PFCollection.Dispose();
        if (this.digitalFontMemory != IntPtr.Zero)
        {
          Marshal.FreeCoTaskMem(this.digitalFontMemory);
          this.digitalFontMemory = IntPtr.Zero;
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets the default 78 by 78 size that the fixed drawing offsets in OnPaint fit.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.Name = nameof (Speedometer);
      this.Size = new Size(78, 78);
      this.ResumeLayout(false);
    }
  }
}
