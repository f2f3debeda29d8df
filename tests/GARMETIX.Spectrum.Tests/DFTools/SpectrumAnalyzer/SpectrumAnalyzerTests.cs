using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using Xunit;

namespace GARMETIX.Spectrum.Tests.DFTools.SpectrumAnalyzer
{
    public class SpectrumAnalyzerControlTests
    {
        private static SpectrumAnalyzerControl NewControl()
        {
            var sa = new SpectrumAnalyzerControl();
            // ForceFeedData runs through Invoke, which needs the window handle.
            IntPtr handle = sa.Handle;
            return sa;
        }

        /// <summary>A node's sweep, 100 MHz centre, 1 MHz span, as the RT app feeds it.</summary>
        private static void Feed(SpectrumAnalyzerControl sa, params double[] trace)
        {
            sa.HardwareInterface.ForceFeedData(new SAData
            {
                CenterFreq = 100, Span = 1, RBW = 0.001, RefLevel = -20, Units = "dBm",
                DetectionMode = "PositivePeak", TraceType = "Normal", TraceNumber = 1, Trace = trace
            });
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        [Fact]
        public void FedSweepReachesChartTraceAndMarkerToPeak()
        {
            var sa = NewControl();
            double[] sweep = Enumerable.Range(0, 101).Select(i => i == 70 ? -50.0 : -90.0).ToArray();

            Feed(sa, sweep);

            Assert.Equal(100, sa.CenterFrequency);
            Assert.Equal(1, sa.SpanFrequency);
            Assert.Contains(All(sa).OfType<Label>(), l => l.Text == "Center: 100 MHz");
            Assert.Same(sweep, sa.Trace[0].Y);
            Assert.Equal(100.2, sa.Trace[0].X[70], 9);
            Chart chart = All(sa).OfType<Chart>().Single();
            Assert.Equal(sweep, chart.Series["Trace1"].Points.Select(p => p.YValues[0]));

            // Marker 1 is on from the start; moved into the new span it sits at the centre.
            var marker = sa.Trace[0].Marker[0];
            Assert.Equal(100, marker.Frequency, 9);
            Assert.Equal(-50, marker.ToPeak());
            Assert.Equal(100.2, marker.Frequency, 9);
            Assert.Equal(-50, marker.Power, 9);
            DataPoint point = chart.Series[2].Points.Single();
            Assert.Equal(100.2, point.XValue, 9);
            Assert.Equal(-50, point.YValues[0], 9);
        }

        [Fact]
        public void Trace2AveragesTheLastSweepsAndHoldsTheMaximum()
        {
            var sa = NewControl();
            // Switched on before any sweep, as restored settings do.
            sa.TraceAveragingCount = 2;
            sa.Trace2Type = SAHardware.TraceType.Average;
            double[] s1 = { -80, -60 }, s2 = { -70, -40 }, s3 = { -60, -50 };

            Feed(sa, s1);
            Assert.Equal(s1, sa.Trace[1].Y);
            Feed(sa, s2);
            Assert.Equal(new double[] { -75, -50 }, sa.Trace[1].Y);
            Feed(sa, s3);
            Assert.Equal(new double[] { -65, -45 }, sa.Trace[1].Y);
            Assert.Equal(new double[] { -80, -60 }, s1);

            sa.Trace2Type = SAHardware.TraceType.MaxHold;
            Feed(sa, s1);
            Feed(sa, s2);
            Feed(sa, s3);
            Assert.Equal(new double[] { -60, -40 }, sa.Trace[1].Y);
        }
    }

    public class VisaAnalyzerTests
    {
        /// <summary>
        /// A made-up SCPI analyser on a loopback socket: "HEADER value" stores the value (a word in
        /// its short form, the capitals), "HEADER?" answers it; a trace is a definite-length block
        /// of little-endian doubles.
        /// </summary>
        private class FakeInstrument
        {
            public readonly Dictionary<string, string> State = new Dictionary<string, string>
            {
                [":SENSe:FREQuency:CENTer"] = "146520000", [":SENSe:FREQuency:SPAN"] = "200000",
                [":SENSe:BANDwidth:RESolution"] = "1000", [":SENSe:BANDwidth:RESolution:AUTO"] = "0",
                [":DISPlay:WINDow:TRACe:Y:RLEVel"] = "-20", [":SENSe:POWer:RF:ATTenuation"] = "10",
                [":SENSe:POWer:RF:GAIN:STATe"] = "0", [":UNIT:POWer"] = "DBM", [":SENSe:DETector:FUNCtion"] = "POS",
                [":SENSe:AVERage:STATe"] = "OFF", [":TRACe1:MODE"] = "WRIT", ["INITiate:CONTinuous"] = "1", ["*STB"] = "128"
            };
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

            public FakeInstrument(double[] trace)
            {
                listener.Start();
                new Thread(() => Serve(trace)) { IsBackground = true }.Start();
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            private void Serve(double[] trace)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        byte[] reply = null;
                        if (line.StartsWith("TRACe:DATA?"))
                        {
                            byte[] data = trace.SelectMany(BitConverter.GetBytes).ToArray();
                            reply = Encoding.ASCII.GetBytes("#" + data.Length.ToString().Length + data.Length).Concat(data).ToArray();
                        }
                        else if (line.EndsWith("?"))
                            reply = Encoding.ASCII.GetBytes((State.TryGetValue(line.TrimEnd('?'), out string v) ? v : "") + "\n");
                        else if (line.Contains(" "))
                        {
                            string value = line.Substring(line.IndexOf(' ') + 1);
                            State[line.Substring(0, line.IndexOf(' '))] = value.Any(char.IsDigit) ? value : new string(value.Where(char.IsUpper).ToArray());
                        }
                        if (reply != null)
                            stream.Write(reply, 0, reply.Length);
                    }
                }
            }
        }

        [Fact]
        public void LocalAnalyzerConnectsSweepsAndTakesSettings()
        {
            var instrument = new FakeInstrument(new[] { -90.0, -45.5, -88.0 });
            var sa = new SpectrumAnalyzerControl();
            IntPtr handle = sa.Handle;
            sa.Hardware = SAHardware.SpectrumAnalyzerHardwareType.Agilent_ESA;

            Assert.True(sa.Connect("TCPIP::127.0.0.1::" + instrument.Port + "::SOCKET"));
            Assert.Equal(146.52, sa.CenterFrequency, 9);
            Assert.Equal(0.2, sa.SpanFrequency, 9);
            Assert.Equal(10, sa.Attenuation);

            // The analyzer is polled from a form timer: pump messages until its sweep arrives.
            for (int i = 0; i < 200 && sa.Trace[0].Y?.Length != 3; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal(new[] { -90.0, -45.5, -88.0 }, sa.Trace[0].Y);

            sa.CenterFrequency = 100;
            Assert.Equal("100000000", instrument.State[":SENSe:FREQuency:CENTer"]);
            Assert.Equal(100, sa.CenterFrequency, 9);
            sa.Disconnect();
        }
    }

    public class SARecordTests
    {
        [Fact]
        public void SweepSurvivesTheRecorder()
        {
            // Written as the recorder does (the table from SAHardware.Format, the values from
            // SAData.ToString), read back through the DataRow constructor that playback uses.
            var sweep = new SAData
            {
                AddedTime = new DateTime(2024, 5, 6, 7, 8, 9, 250), CenterFreq = 146.52, RBW = 0.001, RefLevel = -20,
                Units = "dBm", NumberOfRecords = 3, Span = 0.2, Attenuation = 10, PreAmp = true,
                DetectionMode = "PositivePeak", TraceNumber = 1, TraceType = "MaxHold", Trace = new[] { -90.5, -40.25, -88 }
            };
            var back = new SAData(Foundation.RecordTests.StoreAndReadBack(new SAHardware().Format, "SA", sweep), 4);

            Assert.Equal(new object[] { sweep.AddedTime, 146.52, 0.001, -20, "dBm", 3, 0.2, 10, true, "PositivePeak", 1, "MaxHold", 4 },
                new object[] { back.AddedTime, back.CenterFreq, back.RBW, back.RefLevel, back.Units, back.NumberOfRecords, back.Span,
                    back.Attenuation, back.PreAmp, back.DetectionMode, back.TraceNumber, back.TraceType, back.Index });
            Assert.Equal(sweep.Trace, back.Trace);
        }
    }

    public class IQSpectrumTests
    {
        [Fact]
        public void ToneOfKnownFrequencyPeaksThereAtItsPower()
        {
            // 16 kHz sampling, 1024 points (15.625 Hz bins), centre 100 MHz, 16 kHz span; a unit
            // tone 2 kHz above the centre.
            var analysis = new Analysis(1024, 16000, 100, 0.016);
            SpectrumMeasurement result = null;
            analysis.TraceReady += (s, m) => result = m;
            float[] i = new float[1024], q = new float[1024];
            for (int n = 0; n < 1024; n++)
            {
                i[n] = (float)Math.Cos(2 * Math.PI * 2000 * n / 16000);
                q[n] = (float)Math.Sin(2 * Math.PI * 2000 * n / 16000);
            }

            analysis.AddPoints(i.Take(500).ToArray(), q.Take(500).ToArray());
            Assert.Null(result);
            analysis.AddPoints(i.Skip(500).ToArray(), q.Skip(500).ToArray());

            int peak = Array.IndexOf(result.PowerAxis, result.PowerAxis.Max());
            Assert.Equal(100.002, result.FrequencyAxis[peak], 4);
            // 1 V into 50 ohm, in dBm: 10·log10(1 / 50 / 1000).
            Assert.Equal(-46.99, result.PowerAxis[peak], 1);
            Assert.Equal(result.FrequencyAxis.Length, result.PowerAxis.Length);
        }
    }
}
