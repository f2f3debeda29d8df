using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGauges.Win;
using DevExpress.XtraGauges.Win.Gauges.Circular;
using GARMETIX.Spectrum.DFTools.DMM.Classes;
using GARMETIX.Spectrum.DFTools.DMM.Controls;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Controls;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using Xunit;

namespace GARMETIX.Spectrum.Tests.DFTools.Foundation
{
    public class PanelTests
    {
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
        /// Clicks the side button showing text, as a mouse click would.
        /// </summary>
        private static void Press(Control panel, string text)
        {
            Control button = All(panel).First(c => c is ButtonBase && c.Visible && c.Text == text);
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        private static T Shown<T>(T control) where T : Control
        {
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            return control;
        }

        [Fact]
        public void ReceiverPanelButtonIsRoutedToTheDriverAndShownAsItReports()
        {
            var rx = Shown(new CommReceiverControl());
            try
            {
                Press(rx, "Mode");
                Press(rx, "FM");
                rx.Volume = 42;

                object driverMode = typeof(RXHardware).GetProperty("DemodMode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rx.HardwareInterface.HardwareHandle);
                Assert.Equal(RXHardware.DemodModeType.FM, driverMode);
                Assert.Equal(RXHardware.DemodModeType.FM, rx.DemodMode);
                Assert.Equal(42, rx.Volume);
            }
            finally
            {
                rx.FindForm().Dispose();
            }
        }

        [Fact]
        public void FedReceiverReadingReachesTheDial()
        {
            var rx = Shown(new CommReceiverControl());
            try
            {
                rx.HardwareInterface.ForceFeedData(new RXData { Frequency = 146.52, DemodMode = "USB", Bandwidth = "kHz30", RFSquelchSetting = 25, SignalMeter = 60 });

                var dial = (CircularGauge)All(rx).OfType<GaugeControl>().Single().Gauges[0];
                Assert.Equal("146.52 MHz", dial.Scales[0].Labels["Frequency"].Text);
                Assert.Equal("USB", dial.Scales[0].Labels["DemodMode"].Text);
                Assert.Equal("30 kHz", dial.Scales[0].Labels["Bandwidth"].Text);
                Assert.Equal(60, dial.RangeBars[0].Value);
                Assert.Equal(new object[] { 146.52, RXHardware.DemodModeType.USB, RXHardware.BandwidthType.kHz30, 25 },
                    new object[] { rx.Frequency, rx.DemodMode, rx.Bandwidth, rx.RFSquelchSetting });
            }
            finally
            {
                rx.FindForm().Dispose();
            }
        }

        [Fact]
        public void MeterPanelTakesFedReadingsIntoItsStatistics()
        {
            var dmm = Shown(new DMMControlFull());
            try
            {
                dmm.HardwareInterface.SetChannelStd(new Dictionary<DMMHardware.DMMChannels, DMMChanConfig>
                {
                    { DMMHardware.DMMChannels.Absolute, new DMMChanConfig("Absolute", "V DC") }
                });
                var start = new DateTime(2024, 5, 6, 7, 8, 0);
                foreach (var (seconds, volts) in new[] { (0, 0.0125), (1, 0.0375), (2, 0.025) })
                {
                    dmm.HardwareInterface.ForceFeedData(new DMMData(1, new[] { new DMMDataValue(DMMHardware.DMMChannels.Absolute, volts, "V DC") }) { AddedTime = start.AddSeconds(seconds) });
                }

                var labels = All(dmm).OfType<Label>().Select(l => l.Text).ToList();
                Assert.Contains("Last Peak: 37.5 mV DC - " + start.AddSeconds(1), labels);
                Assert.Contains(labels, t => t.EndsWith(": 25 mV DC"));
            }
            finally
            {
                dmm.FindForm().Dispose();
            }
        }
    }
}
