/*
 * Holds the per-block buffers and results of a bearing measurement, and turns sample bytes into
 * floats. BearingMeasurement owns one RawDataSet, sized once by the block size passed to its
 * constructor, and one ProcessedDataSet of scalar results. GetFloat16 and GetFloat24 pack bytes
 * into a shared four-byte register, read it back as an integer and map it into the range -1 to 1.
 */
using System;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public class ProcessedDataSet
    {
		public double ProcessingTime { get; set; }
		public double LiveBearing { get; set; }
		public double LiveX { get; set; }
		public double LiveY { get; set; }
		public double MagnitudeX { get; set; }
		public double MagnitudeY { get; set; }
		public double PhaseXAvg { get; set; }
		public double PhaseYAvg { get; set; }
		public double PhaseXMultiplier { get; set; }
		public double PhaseYMultiplier { get; set; }
		public double AverageBearing { get; set; }
		public double AverageX { get; set; }
		public double AverageY { get; set; }
		public double AverageBearingMagnitude { get; set; }
		public double AverageBearingSTD { get; set; }
		public double AverageXSTD { get; set; }
		public double AverageYSTD { get; set; }
		public int Quality { get; set; }
		public int SignaldBm { get; set; }
		public int SignalRelative { get; set; }
	}
	public class RawDataSet
	{
		/// <summary>
		/// Most arrays get BufferBlockSize elements here, but StreamAudio, ToneRefX, ToneRefY,
		/// ToneProX and ToneProY stay null until a caller assigns them.
		/// </summary>
		public RawDataSet(int BufferBlockSize)
		{
			// One time allocation to avoid Garbage collection
			Length = BufferBlockSize;
			Time = new float[BufferBlockSize];
			LeftChannel = new float[BufferBlockSize];
			RightChannel = new float[BufferBlockSize];
			I = new float[BufferBlockSize];
			Q = new float[BufferBlockSize];
			RefTones = new double[BufferBlockSize];
			Signal = new float[BufferBlockSize];
			StreamIQMagnitude = new double[BufferBlockSize];
			PhaseOffsetX = new float[BufferBlockSize];
			PhaseOffsetY = new float[BufferBlockSize];
			ToneProScaledX = new double[BufferBlockSize];
			ToneProScaledY = new double[BufferBlockSize];
		}
		/// <summary>
		/// Only the constructor sets this, so it keeps the size the arrays were allocated with even
		/// after a public setter replaces one of them.
		/// </summary>
		public int Length { get; private set; }
		public float[] Time { get; set; }
		public float[] LeftChannel { get; set; }
		public float[] RightChannel { get; set; }
		public float[] I { get; set; }
		public float[] Q { get; set; }
		public double[] RefTones { get; set; }
		public float[] Signal { get; set; }
		public double[] StreamIQMagnitude { get; set; }
		public double[] StreamAudio { get; set; }
		public double[] ToneRefX { get; set; }
		public double[] ToneRefY { get; set; }
		public double[] ToneProX { get; set; }
		public double[] ToneProY { get; set; }
		public double[] ToneProScaledX { get; set; }
		public double[] ToneProScaledY { get; set; }
		public float[] PhaseOffsetX { get; set; }
		public float[] PhaseOffsetY { get; set; }
		public int OffsetBytes { get; set; }
		public int ResetByte { get; set; }
	}
	public class BearingMeasurement
    {
		static readonly float Power23 = (float)System.Math.Pow(2d, 23d);
		static readonly float Power15 = (float)System.Math.Pow(2d, 15d);

		public RawDataSet Raw;
		public ProcessedDataSet Processed;

		/// <summary>
		/// Both conversion methods use this register as scratch space, and every call writes all
		/// four bytes, so nothing from an earlier call carries into the next.
		/// </summary>
		private byte[] ByteRegister = new byte[] { 0, 0, 0, 0 };

		public BearingMeasurement(int BufferBlockSize)
        {
			Raw = new RawDataSet(BufferBlockSize);
			Processed = new ProcessedDataSet();
        }

		/// <summary>
		/// The first argument goes into register byte 0 and the second into byte 1. The integer
		/// read back is divided by 2^15, shifted down by one and then passed through IntClipper.
		/// </summary>
		public float GetFloat16(byte msb, byte lsb)
		{
			ByteRegister[0] = msb;
			ByteRegister[1] = lsb;
			ByteRegister[2] = 0;
			ByteRegister[3] = 0;
			return (IntClipper((((float)System.BitConverter.ToInt32(ByteRegister, 0)) / Power15) - 1.0f));
		}

		public float GetFloat24(byte msb, byte midsb, byte lsb)
		{
			ByteRegister[0] = msb;
			ByteRegister[1] = midsb;
			ByteRegister[2] = lsb;
			ByteRegister[3] = 0;
			return (IntClipper((((float)(System.BitConverter.ToInt32(ByteRegister, 0))) / Power23) - 1.0f));
		}

		/// <summary>
		/// Moves a value one unit toward zero from the other side. With N as the register integer
		/// in GetFloat16, N = 16384 gives 0.5 - 1 = -0.5, which becomes 0.5, and N = 49152 gives
		/// 0.5, which becomes -0.5. Exact zero passes through unchanged.
		/// </summary>
		private float IntClipper(float input)
		{
			if (input > 0f) return (input - 1.0f);
			if (input < 0f) return (input + 1.0f);
			return (input);
		}
	}
}
