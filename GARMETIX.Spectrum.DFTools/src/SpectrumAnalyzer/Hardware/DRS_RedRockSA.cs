/*
 * Adapts a receiver reached through RedRockInterface to the SAHardware spectrum-analyzer contract.
 * Frequencies are held internally in Hz, while the overridden properties use MHz. Connect opens
 * the link and subscribes to its query, spectrum and setting-change events, then setupInterface
 * builds the two traces and applies a 200 kHz span, a 127.025 MHz centre and a -20 reference
 * level. Each spectrum message of 512 complex samples is windowed, transformed and converted to
 * dB, then cut to the span by QueryTrace; ProcessIncomingTrace fills the shared SAData and raises
 * TraceReady. Detection mode, preamp and RBW setters only raise ErrorOccured.
 */
#region Using Directives
using GARMETIX.Spectrum.DFTools.AllInOne.RedRock;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes;
using BasicDSP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
#endregion

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
	public class DRS_RedRockSA : SAHardware
	{
		private enum ConvertDirection
		{
			TodBm,
			FromdBm
		}

		private const int WATCHDOG_TIMEOUT = 1000;

		private readonly int _FFT_Size = 512;

		private readonly bool _PreAmp;
		private double _ADCattenSetting;
		/// <summary>
		/// Last ADC signal level reported by an SGS reply; QueryTrace adds it as an offset to every
		/// dB bin.
		/// </summary>
		private double _ADCSignalLevel;
		private string _address;
		private int _AttenSetting;
		private int _AutoRBWRatio = 1000;
		private bool _AutoRBWState = true;
		/// <summary>
		/// Span in MHz, unlike _SpanFrequency, which is in Hz; QueryTrace uses it to locate the
		/// span inside the FFT output.
		/// </summary>
		private double _bandwidth;
		private double _CenterFreq;
		private double _RBW = 100000;
		private int _RefLevel;
		private bool _RunContinuousState = true;
		/// <summary>
		/// Written by QueryTrace as the span divided by the scale factor, which is the Hz width of
		/// one FFT bin; RBW reports it in MHz.
		/// </summary>
		private double _SampleRate;
		private double _SpanFrequency;
		private double _StartFreq;
		private double _StopFreq;
		private int _TraceAveragingCount = 10;
		private TraceType _Trace1Type;
		private TriggerEventType _TriggerEvent = TriggerEventType.Internal;
		private int _VerticalPosition = -20;
		private int _VerticalScale = 1;
		/// <summary>
		/// Divisors from span to bin width, chosen by span group in QueryTrace; the span then
		/// covers exactly that many bins, e.g. 200 kHz / 200 gives 1 kHz bins and a window 200 bins
		/// wide.
		/// </summary>
		private readonly int[] _scaleFactors = new int[] { 200, 160, 128 };

		private AutoResetEvent ADCAttenSettingQuery = new AutoResetEvent(false);
		private AutoResetEvent ADCSignalLevelQuery = new AutoResetEvent(false);
		private AutoResetEvent AltitudeQuery = new AutoResetEvent(false);
		private readonly AutoResetEvent CancelEvent = new AutoResetEvent(false);
		private AutoResetEvent SingleSweepComplete = new AutoResetEvent(false);

		private readonly AutoResetEvent BandwidthQuery = new AutoResetEvent(false);
		private readonly AutoResetEvent CenterFreqQuery = new AutoResetEvent(false);
		private readonly AutoResetEvent SpanQuery = new AutoResetEvent(false);

		/// <summary>
		/// Set by Close before the link is shut, so spectrum messages still arriving are dropped.
		/// </summary>
		private bool Disposing;
		private Encoding _encoding;
		private MathematicalTrace mTrace;
		private bool singleSweepInProgress;
		/// <summary>
		/// A single SAData instance is updated for every trace, so TraceReady subscribers receive
		/// the same object each time.
		/// </summary>
		private SAData spectrumData = new SAData();
		private TraceClass[] Trace;
		private int[] validAttenuationSettings = new int[] { 0, 5, 10, 15 };
		/// <summary>
		/// Allowed spans in Hz, in ascending order; snapping keeps the first nearest entry, so a
		/// midpoint such as 150 kHz resolves to the lower 100 kHz.
		/// </summary>
		private readonly double[] validFrequencySpans = new double[] { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000 };
		private List<double> validFrequencySpanList = new List<double>();
		private SAHardware.PowerUnitType _PowerUnits;
		private double _altitude;

		public DRS_RedRockSA()
		{
			_address = "172.16.10.1";
			validFrequencySpanList.AddRange(validFrequencySpans);
		}

		public override event ErrorHandler ErrorOccured;

		public override event EventHandler TraceReady;

		internal override string Address
		{
			get { return _address; }
			set { _address = value; }
		}

		internal override int Attenuation
		{
			get { return _AttenSetting; }
			set
			{
				int val = value;
				// Snaps to the nearest allowed step before the ATR command is sent, e.g. 7 dB
				// becomes 5.
				int closest = validAttenuationSettings.OrderBy(x => Math.Abs((long)x - (long)val)).First();
				_AttenSetting = closest;
				RedRockInterface.Send(string.Format("{0} {1}\r\n", "ATR", _AttenSetting.ToString()), false);
			}
		}

		internal override int AutoRBWRatio
		{
			get { return _AutoRBWRatio; }
			set { _AutoRBWRatio = value; }
		}

		internal override bool AutoRBWState
		{
			get { return _AutoRBWState; }
			set { _AutoRBWState = value; }
		}

		internal override double CenterFrequency
		{
			get
			{
				// Re-reads the device value in MHz on every get, caches it in Hz and returns MHz.
				_CenterFreq = RedRockInterface.CenterFrequency * 1000000;
				return _CenterFreq / 1000000;
			}
			set
			{
				_CenterFreq = value * 1000000;
				RedRockInterface.CenterFrequency = value;
				_StopFreq = _CenterFreq + _SpanFrequency / 2;
				_StartFreq = _CenterFreq - _SpanFrequency / 2;
			}
		}

		internal override DetectionModeType DetectionMode
		{
			// Detection mode is fixed: the getter reports Error and the setter only raises
			// ErrorOccured.
			get { return DetectionModeType.Error; }
			set
			{
				GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs err = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs(
					GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorLevel.low,
					GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorType.property,
					"Detection Mode Not Supported By This Device");
				if (ErrorOccured != null)
				{
					ErrorOccured(this, err);
				}
			}
		}

		internal override PowerUnitType PowerUnits
		{
			get { return _PowerUnits; }
			set { _PowerUnits = value; }
		}

		internal override bool PreAmpState
		{
			get { return _PreAmp; }
			set
			{
				GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs err = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs(
					GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorLevel.low,
					GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorType.connection,
					"Pre-amplifier Not Supported");
				if (ErrorOccured != null)
				{
					ErrorOccured(this, err);
				}
			}
		}

		internal override double RBW
		{
			get
			{
				// Derived from the bin width set by the last QueryTrace, not from _RBW's initial
				// value; before any trace arrives it returns 0.
				_RBW = Math.Round(_SampleRate / 1000000, 5, MidpointRounding.AwayFromZero);
				return _RBW;
			}
			set
			{
				GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs err = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs(
					GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorLevel.low,
					GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorType.connection,
					"Resolution Bandwidth Cannot Be Adjusted");
				if (ErrorOccured != null)
				{
					ErrorOccured(this, err);
				}
			}
		}

		internal override int ReferenceLevel
		{
			// The reference level is stored in dBm and converted to the selected power units on
			// read.
			get { return ConvertToScaleUnits(_PowerUnits, _RefLevel); }
			set
			{
				_RefLevel = ConvertFromScaleUnits(_PowerUnits, value);
				// Every reference change re-picks the input attenuation from the dBm level.
				SetAttenuationValue();
			}
		}

		internal override bool RunContinuousState
		{
			get { return _RunContinuousState; }
			set { _RunContinuousState = value; }
		}

		internal override double SpanFrequency
		{
			get
			{
				return (_SpanFrequency / 1000000);
			}
			set
			{
				// Oversize spans are reported but not rejected; the snapping below still clamps
				// them to 200 kHz.
				if (value > .2)
				{
					GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs err = new GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorEventArgs(
						GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorLevel.low,
						GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.ErrorType.property,
						"Spans Greater Than 200 KHz Not Supported");
					if (ErrorOccured != null)
					{
						ErrorOccured(this, err);
					}
				}

				var desiredSpan = value * 1000000;
				// Converts MHz to Hz and takes the nearest allowed span, e.g. 0.03 MHz gives 30000
				// Hz, which snaps to 20000 Hz.
				var closest = validFrequencySpanList.OrderBy(x => Math.Abs((long)x - desiredSpan)).First();
				_SpanFrequency = closest;
				// The device takes the span in MHz.
				RedRockInterface.Bandwidth = _SpanFrequency / 1000000;

				_bandwidth = _SpanFrequency / 1000000;
				// Start and stop are recomputed here and in the centre setter, from the centre held
				// at this moment; e.g. 127.025 MHz with 200 kHz gives 126.925 to 127.125 MHz.
				_StopFreq = _CenterFreq + _SpanFrequency / 2;
				_StartFreq = _CenterFreq - _SpanFrequency / 2;
			}
		}

		internal override double StartFrequency
		{
			get { return (_StartFreq / 1000000); }
			set { _StartFreq = value * 1000000; }
		}

		internal override double StopFrequency
		{
			get { return (_StopFreq / 1000000); }
			set { _StopFreq = value * 1000000; }
		}

		internal override TraceType Trace1Type
		{
			get { return _Trace1Type; }
			set
			{
				// mTrace exists only after setupInterface, so this setter needs a prior Connect.
				switch (value)
				{
					case TraceType.Average:
						// The averaging count is clamped to 0..20 before it is handed to the trace
						// math, e.g. 35 gives 20.
						if (_TraceAveragingCount < 0)
						{
							mTrace.AverageCount = 0;
						}
						else if (_TraceAveragingCount > 20)
						{
							mTrace.AverageCount = 20;
						}
						else
						{
							mTrace.AverageCount = _TraceAveragingCount;
						}
						mTrace.TraceType = SpectrumAnalyzer.Classes.MathematicalTraceType.Average;
						_Trace1Type = value;
						break;
					case TraceType.MinHold:
						mTrace.TraceType = SpectrumAnalyzer.Classes.MathematicalTraceType.Minimum;
						_Trace1Type = value;
						break;
					case TraceType.MaxHold:
						mTrace.TraceType = SpectrumAnalyzer.Classes.MathematicalTraceType.Maximum;
						_Trace1Type = value;
						break;
					case TraceType.Normal:
						mTrace.TraceType = SpectrumAnalyzer.Classes.MathematicalTraceType.Normal;
						// Leaving the hold modes clears the accumulated minimum and maximum
						// values.
						mTrace.ResetHolds();
						_Trace1Type = value;
						break;
					// Any other trace type is treated like Normal, but the requested value is
					// still stored.
					default:
                        mTrace.TraceType = SpectrumAnalyzer.Classes.MathematicalTraceType.Normal;
                        mTrace.ResetHolds();
						_Trace1Type = value;
						break;
				}
			}
		}

		internal override int TraceAveragingCount
		{
			get { return _TraceAveragingCount; }
			set { _TraceAveragingCount = value; }
		}

		internal override TriggerEventType TriggerEvent
		{
			get { return _TriggerEvent; }
			set { _TriggerEvent = value; }
		}

		internal override int VerticalPosition
		{
			get { return ConvertToScaleUnits(_PowerUnits, _VerticalPosition); }
			// The converted dBm value is also pushed to the device.
			set { _VerticalPosition = ConvertFromScaleUnits(_PowerUnits, value); RedRockInterface.VerticalPosition = _VerticalPosition; }
		}

		internal override int VerticalScale { get { return _VerticalScale; } set { _VerticalScale = value; } }

		internal override void Close()
		{
			try
			{
				// Set first, so SA messages arriving during shutdown are ignored.
				Disposing = true;
				if (RedRockInterface.Connected)
				{
					RedRockInterface.ShutdownRedrock();
					RedRockInterface.Close();
				}
				Connected = false;
				RedRockInterface.QueryResponseReceived -= RedRockInterface_QueryResponseReceived;
				RedRockInterface.SAMessageReceived -= RedRockInterface_SAMessageReceived;
			}
			catch { }
		}

		internal override bool Connect()
		{
			Disposing = false;
			if (!RedRockInterface.Connected)
			{
				// Handlers are attached only when a fresh connection succeeds; if the link is
				// already up, only the setup is re-applied.
				if (RedRockInterface.Connect(_address))
				{
					RedRockInterface.QueryResponseReceived += RedRockInterface_QueryResponseReceived;
					RedRockInterface.SAMessageReceived += RedRockInterface_SAMessageReceived;
					RedRockInterface.SettingChangedEvent += RedRockInterface_SettingChangedEvent;
					setupInterface();
				}
			}
			else
			{
				setupInterface();
			}
			return RedRockInterface.Connected;
		}

		internal override void DoAutoLevel()
		{
			int min = -50;
			// Uses the last published trace, which is in the current power units.
			double[] dataVals = spectrumData.Trace;
			// A -50 dBm floor expressed in scale units, so a quiet trace still yields a reference
			// 10 above the floor.
			double val = ConvertToScaleUnits(_PowerUnits, min);
			double max2 = val;
			if (dataVals.Max() > val)
				max2 = dataVals.Max();

			// Adds 10 dB of headroom above the strongest bin; the int cast truncates toward zero,
			// e.g. -32.4 + 10 gives -22 before RoundDown.
			ReferenceLevel = RoundDown((int)(max2 + 10));
			// Reads back through the getter, so the vertical position receives the stored
			// reference in scale units.
			VerticalPosition = ReferenceLevel;
		}

		internal override void DoTrace()
		{
			// The next processed trace consumes this flag: it raises TraceReady and signals
			// SingleSweepComplete.
			singleSweepInProgress = true;
		}

		internal override void DoTraceResetHolds()
		{
			var temp = Trace1Type;
			// Passing through Normal calls ResetHolds; restoring the previous type then reapplies
			// its settings, including the clamped averaging count.
			Trace1Type = TraceType.Normal;
			Trace1Type = temp;
		}

		private int ConvertLevel(ConvertDirection direction, double val)
		{
			int outVal = 0;
			var powerUnit = Utilities.Conversions.PowerUnits.dBm;
			// dBm passes straight through; other units are mapped to the conversion library's
			// enum, and any unmatched unit converts as dBm. Results are truncated to int.
			if (_PowerUnits != SAHardware.PowerUnitType.dBm)
			{
				if (_PowerUnits == PowerUnitType.dBuV)
					powerUnit = Utilities.Conversions.PowerUnits.dBuV;
				if (_PowerUnits == PowerUnitType.dBmV)
					powerUnit = Utilities.Conversions.PowerUnits.dBmV;
				if (_PowerUnits == PowerUnitType.dBV)
					powerUnit = Utilities.Conversions.PowerUnits.dBV;
				if (direction == ConvertDirection.FromdBm)
				{
					outVal = (int)Utilities.Conversions.ConvertPower.FromdBmTo(powerUnit, val);
				}
				else
				{
					outVal = (int)Utilities.Conversions.ConvertPower.ToDecibelMeters(powerUnit, val);
				}
			}
			else
			{
				outVal = (int)val;
			}
			return outVal;
		}

		private void ProcessIncomingTrace(double Fs, object traceDataObject)
		{
			double[] traceData = traceDataObject as double[];

			var refLevel = ConvertToScaleUnits(_PowerUnits, _RefLevel);
			// The new data goes into Trace[0] in scale units, while the published
			// spectrumData.Trace is Trace[1].Y, the second trace passed to the MathematicalTrace.
			Trace[0].Y = ConvertToScaleUnits(_PowerUnits, traceData);

			// Signal strength is taken from the dBm values before unit conversion.
			RedRockInterface.SignalStrength = traceData.Max();

			spectrumData.UpdateTime();
			spectrumData.Trace = Trace[1].Y;
			spectrumData.StartFreq = StartFrequency;
			spectrumData.StopFreq = StopFrequency;
			spectrumData.CenterFreq = CenterFrequency;
			spectrumData.RBW = Math.Round(_SampleRate / 1000000, 5, MidpointRounding.AwayFromZero);
			spectrumData.NumberOfRecords = Trace[0].Y.Length;
			spectrumData.RefLevel = refLevel;
			spectrumData.Units = _PowerUnits.ToString();
			spectrumData.Span = SpanFrequency;
			spectrumData.Attenuation = _AttenSetting;
			spectrumData.PreAmp = _PreAmp;
			spectrumData.DetectionMode = DetectionModeType.PositivePeak.ToString();
			spectrumData.TraceNumber = 1;
			spectrumData.TraceType = Trace1Type.ToString();

			// A pending single sweep is delivered once and then cleared; when continuous mode is
			// also on, the same data is raised a second time below.
			if (TraceReady != null && singleSweepInProgress)
			{
				TraceReady(this, spectrumData);
				SingleSweepComplete.Set();
				singleSweepInProgress = false;
			}
			if (TraceReady != null && _RunContinuousState)
			{
				TraceReady(this, spectrumData);
			}
		}

		private bool QueryTrace(byte[] data, out double Fs, out double[] traceDataOut)
		{
			bool singleOn = false;
			Complex[] traceData = new Complex[_FFT_Size];
			int scaleFactorInd = 0;
			// Span groups select the bin-width divisor: 1 and 2 kHz use 128, 5 to 20 kHz use 160,
			// and 50 to 200 kHz use 200.
			if (_SpanFrequency == 1000 || _SpanFrequency == 2000)
			{
				scaleFactorInd = _scaleFactors[2];
			}
			else if (_SpanFrequency == 5000 || _SpanFrequency == 10000 || _SpanFrequency == 20000)
			{
				scaleFactorInd = _scaleFactors[1];
			}
			else if (_SpanFrequency == 50000 || _SpanFrequency == 100000 || _SpanFrequency == 200000)
			{
				scaleFactorInd = _scaleFactors[0];
			}
			else
			{
				// Any other span, for example one held after a SettingChangedEvent, resets to 200
				// kHz and yields an empty trace.
				SpanFrequency = .2; //Defaults to 200 KHz
				Fs = 0;
				traceDataOut = new double[0];
				return false;
			}

			// For a 10 kHz span the bin width is 10000 / 160 = 62.5 Hz.
			Fs = _SampleRate = (_SpanFrequency / scaleFactorInd);
			ComplexWaveform outWaveform = new ComplexWaveform(0, 1 / _SampleRate);
			int i = 0;

			for (int k = 0; k < _FFT_Size; k++)
			{
				// Each read reverses the whole received buffer, header included, and takes 16-bit
				// values at offsets i and i+2 of that copy. Samples are therefore consumed from
				// the end of the message backwards, with their byte order swapped.
				short real1 = System.BitConverter.ToInt16(data.Reverse().ToArray(), i);
				short img1 = System.BitConverter.ToInt16(data.Reverse().ToArray(), i + 2);
				i += 4;
				outWaveform.Add(new Complex(real1, img1));
			}

			// A Hamming window is applied before the FFT to reduce spectral leakage.
			BasicDSP.ComplexWaveform cw = BasicDSP.Window.Hamming(outWaveform);

			Array.Copy(BasicDSP.DFT.ComplexFFT(ref cw)._buf, traceData, cw.Count);

			// samplingRate is the full FFT width in Hz, with the span centred in it. For 200 kHz
			// the width is 512000 Hz, the offsets are 156000 and 356000 Hz, and bins 156 to 356
			// give 200 output points.
			double samplingRate = _FFT_Size * _SampleRate;
			double xOffset = samplingRate / 2.0 - _bandwidth * 1000000.0 / 2.0;
			double xOffset2 = samplingRate / 2.0 + _bandwidth * 1000000.0 / 2.0;
			int numStart = (int)(xOffset / _SampleRate);
			int numEnd = (int)(xOffset2 / _SampleRate);
			int samplingWindow = numEnd - numStart;
			double[] temp_trace = new double[_FFT_Size];
			double[] scaledTrace = new double[_FFT_Size];

			for (int k = 0; k < _FFT_Size; k++)
			{
				double currVal = traceData[k].Mag;
				// Magnitude to dB: normalise by N, subtract 10 log10(512), about 27.1, then add
				// the reported ADC level, the attenuation and a fixed 15. A zero bin gives
				// negative infinity.
				temp_trace[k] = 20.0 * Math.Log10((currVal / (double)_FFT_Size)) - 10.0 * Math.Log10(_FFT_Size) + _ADCSignalLevel + _AttenSetting + 15;
			}

			int halfFFT = _FFT_Size / 2;
			// Swaps the FFT halves so the zero-frequency bin moves to the centre index 256,
			// matching the centred window taken below.
			Array.ConstrainedCopy(temp_trace, 0, scaledTrace, halfFFT, halfFFT - 1);
			Array.ConstrainedCopy(temp_trace, halfFFT, scaledTrace, 0, halfFFT);
			traceDataOut = new double[samplingWindow];
			Array.Copy(scaledTrace, numStart, traceDataOut, 0, samplingWindow);

			//Grab only middle x% of new trace data
			numStart = (int)Math.Floor(((samplingWindow / 2) - ((samplingWindow * .2) / 2.0)));
			numEnd = (int)Math.Floor(((samplingWindow / 2) + ((samplingWindow * .2) / 2.0)));
			double[] newTraceData = new double[numEnd - numStart];
			Array.Copy(traceDataOut, numStart, newTraceData, 0, numEnd - numStart);

			return singleOn;
		}

		private void RedRockInterface_QueryResponseReceived(string msg)
		{
			// Replies shorter than three characters throw here; unrecognised prefixes are ignored.
			string qType = (msg.Substring(0, 3));
			switch (qType)
			{
				case "SGS":
					// Removes the prefix and one separator, then parses with the invariant
					// culture, so a dot is the decimal mark.
					msg = msg.Remove(0, ("SGS".Length + 1));
					_ADCSignalLevel = Convert.ToDouble(msg, System.Globalization.CultureInfo.InvariantCulture);
					ADCSignalLevelQuery.Set();
					break;
				case "ATR":
					msg = msg.Remove(0, ("ATR".Length + 1));
					_ADCattenSetting = Convert.ToDouble(msg, System.Globalization.CultureInfo.InvariantCulture);
					ADCAttenSettingQuery.Set();
					break;
				case "GPS":
					// "ATR" has the same length as the GPS prefix, so the same four characters are
					// stripped; altitude is the fifth comma-separated field.
					msg = msg.Remove(0, ("ATR".Length + 1));
					string[] splitGPSMsg = msg.Split(',');
					_altitude = Convert.ToDouble(splitGPSMsg[4], System.Globalization.CultureInfo.InvariantCulture);
					AltitudeQuery.Set();
					break;
			}
		}

		private void RedRockInterface_SAMessageReceived(string msg)
		{
			double Fs = 0;
			// Bytes are taken from the full message, header included; the header is stripped only
			// from the string used for the length check.
			byte[] rxBuf = _encoding.GetBytes(msg);
			msg = msg.Remove(0, 9); //Remove meta data
			if (!Disposing)
			{
				// Only payloads of exactly 2048 characters after the 9-character header are
				// processed; partial ones are dropped.
				if (msg.Length == (_FFT_Size * 4)) //Only process full traces
				{
					double[] traceData;
					QueryTrace(rxBuf, out Fs, out traceData);
					ProcessIncomingTrace(Fs, traceData);
				}
			}
		}

		private void RedRockInterface_SettingChangedEvent(AllInOne.RedRock.SettingChangedEventArgs e)
		{
			if (e.property == AllInOne.RedRock.Properties.CenterFrequency)
			{
				// Device values arrive in MHz; the centre is stored in Hz, and start and stop are
				// not recomputed here.
				_CenterFreq = e.value * 1000000;
			}
			if (e.property == AllInOne.RedRock.Properties.Bandwidth)
			{
				_bandwidth = e.value;
			}
			if (e.property == AllInOne.RedRock.Properties.SpanFrequency)
			{
				_bandwidth = e.value;
				// The span is kept in both units: MHz in _bandwidth and Hz in _SpanFrequency.
				_SpanFrequency = e.value * 1000000;
			}
		}

		private void SetAttenuationValue()
		{
			// Maps the dBm reference to attenuation: up to -10 gives 0, up to -5 gives 5, up to 0
			// gives 10, and above 0 gives 15; e.g. -7 gives 5. Each assignment sends an ATR
			// command.
			if (_RefLevel <= -10)
				Attenuation = 0;
			if (_RefLevel > -10 && _RefLevel <= -5)
				Attenuation = 5;
			if (_RefLevel > -5 && _RefLevel <= 0)
				Attenuation = 10;
			if (_RefLevel > 0)
				Attenuation = 15;
		}

		private void setupInterface()
		{
			ReportGPS = true;
			Connected = true;
			_encoding = Encoding.Default;
			Trace = new TraceClass[2];
			for (int i = 0; i < 2; i++)
			{
				Trace[i] = new TraceClass(0);
			}
			// Built before any property that touches mTrace, such as Trace1Type.
			mTrace = new MathematicalTrace(Trace[0], Trace[1])
			{
				PerformTraces = true,
				TraceType = SpectrumAnalyzer.Classes.MathematicalTraceType.Normal
			};
			// The span goes first so the centre setter's start and stop use the new span; the
			// reference level then sets the attenuation through SetAttenuationValue.
			SpanFrequency = .2;
			CenterFrequency = 127.025;
			ReferenceLevel = -20;
		}
	}
}
