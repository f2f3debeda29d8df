using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Number pad shown in a pop-up. The owner sets Title, Units, Type and the starting value
    /// (Default, DefaultIntValue or DefaultDoubleValue), then shows it. Digits, '.', '±', '←' and
    /// Clear edit the entry; Enter (or a unit key on frequency pads) sets OutputDouble and
    /// OutputInt, hands them to SetOutputDoubleAction / SetOutputIntAction and raises Input with
    /// OK; Cancel puts the outputs back to the starting value and raises Input with Cancel. The two
    /// actions are used for one entry only: Enter and Cancel clear them.
    /// </summary>
    public partial class NumPad : UserControl
    {
        public enum NumPadType
        {
            NONE,
            Integer,
            Float,
            DoubleType,
            Int32,
            Double,
            Ranged20,
            Frequency,
            Power,
            IntPad,
            Numeric,
            SI,
            Standard,
            StandardInteger
        }

        public delegate void NumPadEventHandler(object sender, DisplayEventArgs e);

        private static readonly Regex NumberPattern = new Regex(@"-?\d+(?:[.,]\d+)?(?:[eE][-+]?\d+)?");
        private static readonly Regex UnitPattern = new Regex(@"\b([GMk]?)Hz\b");

        private NumPadType type = NumPadType.NONE;
        private string defaultText = "";
        private double defaultValue;
        private string entry = "";

        public NumPad()
        {
            InitializeComponent();
            Type = NumPadType.NONE;
        }

        public NumPad(string title) : this()
        {
            Title = title;
        }

        /// <summary>
        /// Raised by Enter (ButtonType.OK) and Cancel (ButtonType.Cancel).
        /// </summary>
        public event NumPadEventHandler Input;

        [Category("Custom Appearance")]
        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        [Category("Custom Appearance")]
        public string Units
        {
            get { return unitsLabel.Text; }
            set { unitsLabel.Text = value; }
        }

        /// <summary>
        /// Starting value as text; the first number in it is the value ("12 Samples" gives 12).
        /// On frequency pads a unit after it is taken into account: "500 kHz" gives 0.5 (MHz).
        /// </summary>
        [Category("Behavior")]
        public string Default
        {
            get { return defaultText; }
            set
            {
                defaultText = value ?? "";
                defaultValue = ParseValue(defaultText, IsFrequencyPad);
                entry = "";
                OutputDouble = defaultValue;
                OutputInt = ToInt(defaultValue);
                ShowEntry();
            }
        }

        [Browsable(false)]
        public int DefaultIntValue
        {
            get { return ToInt(defaultValue); }
            set { Default = value.ToString(CultureInfo.InvariantCulture); }
        }

        [Browsable(false)]
        public double DefaultDoubleValue
        {
            get { return defaultValue; }
            set { Default = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        [Category("Behavior")]
        public NumPadType Type
        {
            get { return type; }
            set
            {
                type = value;
                // Whole-number pads have no decimal point; frequency pads get the unit keys.
                keyPoint.Enabled = !IsIntegerPad;
                unitRow.Visible = IsFrequencyPad;
            }
        }

        [Browsable(false)]
        public int OutputInt { get; private set; }

        [Browsable(false)]
        public double OutputDouble { get; private set; }

        [Browsable(false)]
        public Action<int> SetOutputIntAction { get; set; }

        [Browsable(false)]
        public Action<double> SetOutputDoubleAction { get; set; }

        private bool IsIntegerPad
        {
            get
            {
                return type == NumPadType.Integer || type == NumPadType.Int32 || type == NumPadType.IntPad ||
                       type == NumPadType.StandardInteger || type == NumPadType.Ranged20;
            }
        }

        private bool IsFrequencyPad
        {
            get { return type == NumPadType.Frequency || type == NumPadType.SI; }
        }

        /// <summary>
        /// First number in text, or 0; with units true it is scaled to MHz by a following
        /// GHz/MHz/kHz/Hz.
        /// </summary>
        private static double ParseValue(string text, bool units)
        {
            Match number = NumberPattern.Match(text);
            if (!number.Success)
                return 0;
            double result = double.Parse(number.Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            if (units)
            {
                Match unit = UnitPattern.Match(text, number.Index + number.Length);
                if (unit.Success)
                    result *= UnitToMHz(unit.Groups[1].Value);
            }
            return result;
        }

        private static double UnitToMHz(string prefix)
        {
            switch (prefix)
            {
                case "G": return 1000.0;
                case "k": return 0.001;
                case "": return 0.000001;
                default: return 1.0;
            }
        }

        private static int ToInt(double value)
        {
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, Math.Round(value)));
        }

        private void ShowEntry()
        {
            displayLabel.Text = entry.Length > 0 ? entry : defaultText;
        }

        /// <summary>
        /// Digits, '.', '-' (sign change) and '\b' (delete last) edit the entry.
        /// </summary>
        private void PressKey(char key)
        {
            if (char.IsDigit(key))
            {
                if (entry.Replace("-", "").Length < 15)
                    entry += key;
            }
            else if (key == '.')
            {
                if (!IsIntegerPad && !entry.Contains("."))
                    entry += (entry.Length == 0 || entry == "-") ? "0." : ".";
            }
            else if (key == '-')
            {
                entry = entry.StartsWith("-") ? entry.Substring(1) : "-" + entry;
            }
            else if (key == '\b')
            {
                if (entry.Length > 0)
                    entry = entry.Substring(0, entry.Length - 1);
            }
            ShowEntry();
        }

        /// <summary>
        /// Ends the entry. multiplier scales the typed number (unit keys); an empty entry keeps
        /// the starting value.
        /// </summary>
        private void Accept(double multiplier)
        {
            double value = defaultValue;
            double typed;
            if (double.TryParse(entry, NumberStyles.Float, CultureInfo.InvariantCulture, out typed))
                value = typed * multiplier;
            if (type == NumPadType.Ranged20)
                value = Math.Max(0, Math.Min(20, value));
            if (IsIntegerPad)
                value = Math.Round(value);
            OutputDouble = value;
            OutputInt = ToInt(value);

            Action<int> intAction = SetOutputIntAction;
            Action<double> doubleAction = SetOutputDoubleAction;
            Finish();
            intAction?.Invoke(OutputInt);
            doubleAction?.Invoke(OutputDouble);
            Input?.Invoke(this, new DisplayEventArgs(DisplayEventArgs.ButtonType.OK, Message));
        }

        private void Cancel()
        {
            OutputDouble = defaultValue;
            OutputInt = ToInt(defaultValue);
            Finish();
            Input?.Invoke(this, new DisplayEventArgs(DisplayEventArgs.ButtonType.Cancel, Message));
        }

        private void Finish()
        {
            SetOutputIntAction = null;
            SetOutputDoubleAction = null;
            entry = "";
            ShowEntry();
        }

        /// <summary>
        /// The title without a trailing " =": "Span Frequency =" gives "Span Frequency".
        /// </summary>
        private string Message
        {
            get { return (Title ?? "").TrimEnd(' ', '=').TrimEnd(); }
        }

        #region Handlers
        private void Key_Click(object sender, EventArgs e)
        {
            PressKey((char)((Control)sender).Tag);
        }

        private void KeyClear_Click(object sender, EventArgs e)
        {
            entry = "";
            ShowEntry();
        }

        private void KeyEnter_Click(object sender, EventArgs e)
        {
            Accept(1.0);
        }

        private void KeyCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void KeyUnit_Click(object sender, EventArgs e)
        {
            Accept(UnitToMHz((string)((Control)sender).Tag));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Enter:
                    Accept(1.0);
                    return true;
                case Keys.Escape:
                    Cancel();
                    return true;
                case Keys.Back:
                    PressKey('\b');
                    return true;
                case Keys.OemPeriod:
                case Keys.Decimal:
                    PressKey('.');
                    return true;
                case Keys.OemMinus:
                case Keys.Subtract:
                    PressKey('-');
                    return true;
            }
            if (keyData >= Keys.D0 && keyData <= Keys.D9)
            {
                PressKey((char)('0' + (keyData - Keys.D0)));
                return true;
            }
            if (keyData >= Keys.NumPad0 && keyData <= Keys.NumPad9)
            {
                PressKey((char)('0' + (keyData - Keys.NumPad0)));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
    }
}
