/*
 * Holds one snapshot of direction-finder settings plus two 36-bin histograms, one for absolute and
 * one for relative bearings. Setting Bearing or RelativeBearing normalises the angle into [0, 360)
 * with StandardizeBearing and counts it in the matching 10-degree bin, so each assignment adds a
 * sample. HistogramBearingMax and HistogramRelativeMax find the fullest bin, optionally within
 * HistogramMinLimit..HistogramMaxLimit, and return its lower edge in degrees. Setting ReceiverMode
 * can also overwrite Bandwidth with a per-mode default chosen by the static Hardware type, which
 * all instances share.
 */
using System;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
	public class DFSettings
	{
		private double _bearing;

		private double _heading;

		private DFHardware.ReceiverModeType _receiverMode;

		private double _relativeBearing;

		/// <summary>
		/// Each array has 36 bins of 10 degrees; bin n counts bearings in [10n, 10n+10).
		/// </summary>
		private readonly ulong[] _histBearing;

		private readonly ulong[] _histRelative;

		/// <summary>
		/// Static, so one value governs the bandwidth defaults of every DFSettings instance.
		/// </summary>
		public static DFHardware.HardwareType Hardware { get; set; }

		public DFHardware.AntennaOrientationType AntennaOrientation { get; set; }

		public double Bandwidth { get; set; }

		public double Bearing
		{
			get
			{
				return this._bearing;
			}
			set
			{
				this._bearing = DFSettings.StandardizeBearing(value);
				// Convert.ToDecimal keeps at most 15 significant digits, so a bearing just below
				// 360 can become 360 and give bin 36, which wraps to bin 0. For example, 47.3
				// lands in bin 4.
				int bin = (int)(System.Convert.ToDecimal(this._bearing) / 10m);
				if (bin == 36)
				{
					bin = 0;
				}
				this._histBearing[bin] += 1uL;
			}
		}

		public int BearingQuality { get; set; }

		public bool ForceBandwidthOnReceiverModeChange { get; set; }

		public double Frequency { get; set; }

		public int Gain { get; set; }

		public double Heading
		{
			get
			{
				return this._heading;
			}
			set
			{
				this._heading = DFSettings.StandardizeBearing(value);
			}
		}

		public ulong[] HistogramBearing
		{
			get
			{
				return this._histBearing;
			}
			set
			{
			}
		}

		public int HistogramBearingMax
		{
			get
			{
				// With the default full range the unrestricted search runs. Limits of 45 and 135
				// instead restrict it to bins 4..13, and a winning bin 7 reports 70 degrees.
				if (this.HistogramMinLimit == 0 && this.HistogramMaxLimit == 359)
				{
					return DFSettings.FindMaxIndex(this._histBearing) * 10;
				}
				return DFSettings.FindMaxIndex(this._histBearing, this.HistogramMinLimit, this.HistogramMaxLimit) * 10;
			}
			set
			{
			}
		}

		public int HistogramMaxLimit { get; set; }

		public int HistogramMinLimit { get; set; }

		public ulong[] HistogramRelative
		{
			get
			{
				return this._histRelative;
			}
			set
			{
			}
		}

		public int HistogramRelativeMax
		{
			get
			{
				if (this.HistogramMinLimit == 0 && this.HistogramMaxLimit == 359)
				{
					return DFSettings.FindMaxIndex(this._histRelative) * 10;
				}
				return DFSettings.FindMaxIndex(this._histRelative, this.HistogramMinLimit, this.HistogramMaxLimit) * 10;
			}
			set
			{
			}
		}

		public DFHardware.IntegrationTimeType IntegrationTime { get; set; }

		public DFHardware.ReceiverModeType ReceiverMode
		{
			get
			{
				return this._receiverMode;
			}
			set
			{
				DFHardware.ReceiverModeType receiverModeType = value;
				// Bandwidth defaults are AM 0.015/0.009, CW 0.006/0.003, FMN 0.015/0.012 and FMW
				// 0.2/0.15, the first value for RDFDF1000 and the second for any other hardware.
				// Bandwidth is left untouched when ForceBandwidthOnReceiverModeChange is false.
				switch (receiverModeType)
				{
				case DFHardware.ReceiverModeType.AM:
					if (!this.ForceBandwidthOnReceiverModeChange)
					{
						break;
					}
					if (Hardware == DFHardware.HardwareType.RDFDF1000)
					{
						this.Bandwidth = 0.015;
						break;
					}
					this.Bandwidth = 0.009;
					break;
				case DFHardware.ReceiverModeType.CW:
					if (!this.ForceBandwidthOnReceiverModeChange)
					{
						break;
					}
					if (Hardware == DFHardware.HardwareType.RDFDF1000)
					{
						this.Bandwidth = 0.006;
						break;
					}
					this.Bandwidth = 0.003;
					break;
				case DFHardware.ReceiverModeType.FMN:
					if (!this.ForceBandwidthOnReceiverModeChange)
					{
						break;
					}
					if (Hardware == DFHardware.HardwareType.RDFDF1000)
					{
						this.Bandwidth = 0.015;
						break;
					}
					this.Bandwidth = 0.012;
					break;
				case DFHardware.ReceiverModeType.FMW:
					if (!this.ForceBandwidthOnReceiverModeChange)
					{
						break;
					}
					if (Hardware == DFHardware.HardwareType.RDFDF1000)
					{
						this.Bandwidth = 0.2;
						break;
					}
					this.Bandwidth = 0.15;
					break;
				default:
				{
					// Any other mode, Error included, is stored as AM and receives the AM
					// bandwidth.
					value = DFHardware.ReceiverModeType.AM;
					if (!this.ForceBandwidthOnReceiverModeChange)
					{
						break;
					}
					if (Hardware == DFHardware.HardwareType.RDFDF1000)
					{
						this.Bandwidth = 0.015;
						break;
					}
					this.Bandwidth = 0.009;
					break;
				}
				}
				this._receiverMode = value;
			}
		}

		public double RelativeBearing
		{
			get
			{
				return this._relativeBearing;
			}
			set
			{
				this._relativeBearing = DFSettings.StandardizeBearing(value);
				int bin = (int)(System.Convert.ToDecimal(this._relativeBearing) / 10m);
				if (bin == 36)
				{
					bin = 0;
				}
				this._histRelative[bin] += 1uL;
			}
		}

		public bool RxATT { get; set; }

		public int SignalLevel { get; set; }

		public int SignalSquelch { get; set; }

		public int VATN { get; set; }

		public static int FindMaxIndex(ulong[] array)
		{
			// The strict comparison keeps the lowest index on ties, and an all-zero or empty array
			// returns 0.
			int result = 0;
			ulong maxCount = 0uL;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] > maxCount)
				{
					maxCount = array[i];
					result = i;
				}
			}
			return result;
		}

		public static int FindMaxIndex(ulong[] array, int lowLim, int highLim)
		{
			int result = 0;
			ulong maxCount = 0uL;
			for (int i = 0; i < array.Length; i++)
			{
				// Degree limits become bins by integer division, so 359 gives bin 35. When no bin
				// in range is above zero, the result is 0 even if bin 0 lies outside the range.
				if (i >= lowLim / 10 && i <= highLim / 10 && array[i] > maxCount)
				{
					maxCount = array[i];
					result = i;
				}
			}
			return result;
		}

		public static double StandardizeBearing(double b)
		{
			// Shifts by whole turns until the value lies in [0, 360): -30 gives 330, 725 gives 5
			// after two steps, and 360 gives 0.
			while (b < 0.0 || b > 360.0 || b == 360.0)
			{
				if (b < 0.0)
				{
					b += 360.0;
				}
				else if (b > 360.0)
				{
					b -= 360.0;
				}
				else if (b == 360.0)
				{
					b = 0.0;
				}
			}
			return b;
		}

		public void ClearHistogram()
		{
			// Clears both histograms in place, so arrays already obtained from HistogramBearing
			// and HistogramRelative are the same objects and see the reset.
			for (int i = 0; i < 36; i++)
			{
				this._histBearing[i] = 0uL;
				this._histRelative[i] = 0uL;
			}
		}

		public DFSettings()
		{
			this._histBearing = new ulong[36];
			this._histRelative = new ulong[36];
			// Bandwidth follows mode changes by default, and the limits start at the full circle,
			// which selects the unrestricted maximum search.
			this.ForceBandwidthOnReceiverModeChange = true;
			this.HistogramMinLimit = 0;
			this.HistogramMaxLimit = 359;
		}
	}
}
