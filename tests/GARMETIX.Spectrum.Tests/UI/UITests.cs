/*
 * Tests three UI components by driving them as the program does. NumPad keys are clicked through
 * Control.OnClick. PropertiesDeluxeTypeConverter's property rows are read with a Browsable filter.
 * Colour maps are rescaled and their key and colour tables are checked against worked values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.UI.ModifiedPropertyGrid;
using Xunit;

namespace GARMETIX.Spectrum.Tests.UI
{
    /// <summary>
    /// Each test builds a fresh NumPad and presses its keys by their caption.
    /// </summary>
    public class NumPadTests
    {
        /// <summary>
        /// Clicks the pad key showing text, as a mouse click would (the keys never take the focus,
        /// so PerformClick does nothing on them).
        /// </summary>
        private static void Press(Control pad, string text)
        {
            // First throws if no descendant button shows this caption, so a missing key fails the
            // test.
            Control key = All(pad).First(c => c is Button && c.Text == text);
            // Invoking the protected OnClick raises Click without needing focus.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(key, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Yields each descendant depth-first, parents before their children.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Typing 500 and pressing the kHz key enters 500 kHz, which is output as 0.5 MHz.
        /// </summary>
        [Fact]
        public void EnteredValueWithUnitKeyIsOutputInMHzOnce()
        {
            NumPad pad = new NumPad();
            List<DisplayEventArgs> inputs = new List<DisplayEventArgs>();
            List<double> actionValues = new List<double>();
            pad.Input += (s, e) => inputs.Add(e);
            pad.Type = NumPad.NumPadType.Frequency;
            pad.Title = "Span Frequency =";
            pad.Default = "10 MHz";
            // The action should receive the entered value exactly once.
            pad.SetOutputDoubleAction = v => actionValues.Add(v);

            Press(pad, "5");
            Press(pad, "0");
            Press(pad, "0");
            Press(pad, "kHz");

            // The comparison uses 9 decimal places, so floating-point rounding in the kHz to MHz
            // step is tolerated.
            Assert.Equal(0.5, pad.OutputDouble, 9);
            Assert.Equal(DisplayEventArgs.ButtonType.enter, inputs.Single().Button);
            // The message is the title without its trailing " =".
            Assert.Equal("Span Frequency", inputs.Single().Message);
            Assert.Equal(new[] { 0.5 }, actionValues);

            // The action served that entry only; Enter with nothing typed keeps the default.
            Press(pad, "Enter");
            Assert.Equal(10.0, pad.OutputDouble);
            Assert.Single(actionValues);
        }

        [Fact]
        public void CancelKeepsDefaultAndCallsNoAction()
        {
            // The constructor argument sets the title, and it is reported as "T2 Average".
            NumPad pad = new NumPad("T2 Average =");
            DisplayEventArgs input = null;
            bool called = false;
            pad.Input += (s, e) => input = e;
            pad.Default = "12 Samples";
            // Cancel must neither call this action nor leave it set.
            pad.SetOutputIntAction = v => called = true;

            Press(pad, "3");
            Press(pad, "Cancel");

            // The typed 3 is dropped and the default's number, 12, stays.
            Assert.Equal(12, pad.OutputInt);
            Assert.Equal(DisplayEventArgs.ButtonType.cancel, input.Button);
            Assert.Equal("T2 Average", input.Message);
            Assert.False(called);
            Assert.Null(pad.SetOutputIntAction);
        }

        [Fact]
        public void IntegerPadHasNoDecimalPointAndRanged20Clamps()
        {
            // A Ranged20 pad keys in 2, ., 5 followed by Enter.
            NumPad pad = new NumPad();
            pad.Type = NumPad.NumPadType.Ranged20;
            pad.DefaultIntValue = 5;
            Press(pad, "2");
            Press(pad, ".");
            Press(pad, "5");
            Press(pad, "Enter");
            // The result is 20 rather than 2.5 or 25.
            Assert.Equal(20, pad.OutputInt);
        }
    }

    public class PropertiesDeluxeTypeConverterTests
    {
        /// <summary>
        /// The converter builds the property rows for this class from the attributes below.
        /// </summary>
        [TypeConverter(typeof(PropertiesDeluxeTypeConverter))]
        public class Settings
        {
            public bool Locked;
            public bool ShowGain = true;

            /// <summary>
            /// Rows are sorted by PropertyOrder, and Status, which has none, is placed last.
            /// </summary>
            [PropertyOrder(3)] public string Gain { get; set; }
            /// <summary>
            /// The named method is called with the row's attributes, so read-only and visible
            /// states follow the object's current fields.
            /// </summary>
            [PropertyOrder(1)] [PropertyAttributesProvider("LockProvider")] public string Frequency { get; set; }
            [PropertyOrder(2)] [PropertyAttributesProvider("GainProvider")] public string Span { get; set; }
            [ReadOnly(true)] public string Status { get { return "ok"; } }

            public void LockProvider(PropertyAttributes attributes)
            {
                attributes.IsReadOnly = Locked;
            }

            public void GainProvider(PropertyAttributes attributes)
            {
                attributes.IsReadOnly = Locked;
                // A row that is not browsable is dropped, because Rows asks only for Browsable
                // rows.
                attributes.IsBrowsable = ShowGain;
            }
        }

        private static PropertyDescriptorCollection Rows(Settings settings)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(settings);
            Assert.True(converter.GetPropertiesSupported());
            // Filtering on BrowsableAttribute.Yes is what lets a provider hide a row.
            return converter.GetProperties(null, settings, new Attribute[] { BrowsableAttribute.Yes });
        }

        [Fact]
        public void SortsByOrderAndAppliesProviders()
        {
            Settings settings = new Settings();
            PropertyDescriptorCollection rows = Rows(settings);
            Assert.Equal(new[] { "Frequency", "Span", "Gain", "Status" }, rows.Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.False(rows["Frequency"].IsReadOnly);
            Assert.True(rows["Status"].IsReadOnly);

            settings.Locked = true;
            settings.ShowGain = false;
            rows = Rows(settings);
            // With ShowGain off, the provider hides Span and the remaining rows keep their order.
            Assert.Equal(new[] { "Frequency", "Gain", "Status" }, rows.Cast<PropertyDescriptor>().Select(p => p.Name));
            Assert.True(rows["Frequency"].IsReadOnly);
            // The read-only row still reads and (for code) writes through to the object.
            rows["Frequency"].SetValue(settings, "100");
            Assert.Equal("100", rows["Frequency"].GetValue(settings));
        }
    }

    public class ColorMapTests
    {
        [Fact]
        public void ShortKeysRescaleEvenly()
        {
            // The waterfall's maps: short keys over four colours.
            ColorMapExpandable<short> map = new ColorMapExpandable<short>(new[] { Color.Black, Color.Blue, Color.Red, Color.White }, (short)0, (short)10);
            // Four colours spread over 0 to 10 sit at steps of 10/3, cut to the whole keys 0, 3, 6
            // and 10.
            Assert.Equal(new short[] { 0, 3, 6, 10 }, map.Keys);
            map.ReScaleKeys(-150, 0);
            // Rescaled to -150 to 0, the step becomes 50.
            Assert.Equal(new short[] { -150, -100, -50, 0 }, map.Keys);
            // -75 lies halfway between Blue at -100 and Red at -50, so red and blue are each 127
            // and green is 0.
            Assert.Equal(Color.FromArgb(255, 127, 0, 127), map.GetColor(-75));
        }

        [Fact]
        public void HeatKeysScaleToTopPartOfMaximum()
        {
            ColorMapULong map = new ColorMapULong(Color.Lime, Color.Lime, Color.Yellow, Color.Red);
            // A maximum of 200 with fraction 0.5 colours only the top half, heat 100 to 200.
            map.ReScaleKeys(200, 0.5);
            // The table has one entry per grey level of a 256-level image.
            System.Drawing.Imaging.ColorMap[] table = map.GetImagingColorMap(256);

            // Grey g carries heat 255 - g; only heat 100..200 is coloured.
            Assert.Equal(Color.FromArgb(255, 100, 100, 100), table[100].OldColor);
            // Grey 255 is heat 0, which is never coloured.
            Assert.Equal(ColorMapULong.NotShown, table[255].NewColor);
            Assert.Equal(ColorMapULong.NotShown, table[255 - 99].NewColor);
            // Heat 100, the lowest coloured level, takes the first key colour.
            Assert.Equal(Color.Lime.ToArgb(), table[255 - 100].NewColor.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), table[255 - 200].NewColor.ToArgb());
            // Heat 255, above the maximum of 200, keeps the top colour.
            Assert.Equal(Color.Red.ToArgb(), table[0].NewColor.ToArgb());

            // Show all (0): every level with heat is coloured, none without.
            map.ReScaleKeys(200, 0);
            table = map.GetImagingColorMap(256);
            // With fraction 0 even heat 1 is coloured.
            Assert.Equal(Color.Lime.ToArgb(), table[254].NewColor.ToArgb());
            Assert.Equal(ColorMapULong.NotShown, table[255].NewColor);
        }
    }
}
