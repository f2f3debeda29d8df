using System.Collections.Generic;
using System.Linq;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
	// Used to fetch audio for the UI

	public static class AudioProcessor
	{
		// Delegate and event so we can inform clients
		// of audio
		public delegate void AudioMessageEventHandler(byte[] data);
		public static event AudioMessageEventHandler AudioMessageReceived;

		// Buffer to hold inbound samples
		static readonly bool MaintainRawStream = false;
		/// <summary>
		/// Counts bytes, not samples: 2048 bytes hold 1024 16-bit samples.
		/// </summary>
		static int SampleBlockSize = 2048;
		static List<byte> SamplesRaw = new List<byte> { };
		static List<byte> SamplesAGC = new List<byte> { };

		// Last sample blocks delivered
		public static byte[] LastSampleSetRaw;
		public static byte[] LastSampleSetAGC;

		/// <summary>
		/// Adds samples to the buffers; an empty stream clears them.
		/// </summary>
		/// <param name="stream"></param>
		public static void AddSamples(short[] stream)
		{
			if (stream != null && stream.Length >= 1)
			{
				// Scale current stream, and convert to a byte stream
				short[] agc = AdjustVolume(stream, (short)29767, 1000d);
				byte[] agcbytes = new byte[agc.Length * 2];
				// BlockCopy keeps the host byte order, two bytes per sample.
				System.Buffer.BlockCopy(agc, 0, agcbytes, 0, agcbytes.Length);
				SamplesAGC.AddRange(agcbytes);

				// Keep an unscaled copy as a byte stream
				if (MaintainRawStream)
				{
					var raw = new byte[stream.Length * 2];
					System.Buffer.BlockCopy(stream, 0, raw, 0, raw.Length);
					SamplesRaw.AddRange(raw);
				}

				// Only examine as we fill up..
				if (SamplesAGC.Count >= SampleBlockSize)
					InjectAudioByteStream();
			}
			else
			{
				// A null or empty stream only clears the queues and delivers nothing.
				ClearBuffers();
			}
		}

		public static void DisableLoopBack()
		{
			ClearBuffers();
		}

		private static void ClearBuffers()
		{
			// We need to clear the buffers to avoid a stall in the audio
			// as we get up and running, or as we change modes etc...
			//
			SamplesAGC.Clear();
			if (MaintainRawStream)
				SamplesRaw.Clear();
		}

		public static double[] TimeShort;
		public static void Initialize(int blockSize = 2048)
		{
			SampleBlockSize = blockSize;

			// One entry per 16-bit sample in a block, stepping by 0.125. For example, entry 10
			// holds 1.25.
			TimeShort = new double[blockSize / 2];
			double d = 0.125;
			for (int i = 0; i < TimeShort.Length; i++)
				TimeShort[i] = d * i;
		}

		public static double ScaleFactor;

		public static short[] AdjustVolume(short[] source, short maxAllowed, double maxScaler)
		{
			short max = 0;

			for (int i = 0; i < source.Length; i++)
			{
				// Math.Abs throws on short.MinValue, which has no positive short, so it is treated
				// as short.MaxValue.
				short absIn = source[i] == short.MinValue ? short.MaxValue : System.Math.Abs(source[i]);
				if (absIn >= max)
					max = absIn;
			}

			// A peak of 10000 gives 29767/10000 = 2.9767. A peak of 10 gives 2976.7, capped to
			// maxScaler. An all-zero block divides by zero, giving infinity, so the cap sets the
			// scale.
			ScaleFactor = ((double)maxAllowed) / ((double)max);
			if (ScaleFactor > maxScaler)
				ScaleFactor = maxScaler;

			return (AdjustVolume(source, ScaleFactor));
		}

		public static short[] AdjustVolume(short[] source, double scaler)
		{
			short[] scaledSource = new short[source.Length];
			for (int i = 0; i < scaledSource.Length; i++)
				scaledSource[i] = (short)((double)source[i] * scaler);

			return (scaledSource);
		}

		public static short[] ConvertTo16Bits(double[] source, double multiplier = 1.0d)
		{
			// Convert a double array (+/- 1) to a short array (+/- 32767)
			//
			short[] destination = new short[source.Length];

			for (int i = 0; i < destination.Length; i++)
				destination[i] = (short)(source[i] * 32767.0 * multiplier);

			return (destination);
		}

		public static short[] ConvertTo16Bits(byte[] source, double multiplier = 1.0d)
		{
			// Convert a byte array to a short array
			//
			short[] destination = new short[source.Length / 2];

			for (int i = 0; i < destination.Length; i++)
				destination[i] = System.BitConverter.ToInt16(source, i * 2);

			return (destination);
		}

		public static bool DownConvertSampleRate(int sourceHz, int destinationHz, double[] sourceData, out double[] destinationData, double dcComponent = 0)
		{
			if ((sourceHz % destinationHz) == 0)
			{
				int sampleRateScaler = sourceHz / destinationHz;
				// Averages each group of sampleRateScaler inputs after removing dcComponent. For
				// 48000 to 8000 Hz, groups of 6: 1000 inputs give 166 outputs, and the last 4 are
				// dropped.
				destinationData = new double[sourceData.Length / sampleRateScaler];

				for (int i = 0; i < destinationData.Length; i++)
				{
					double sum = 0;

					for (int j = 0; j < sampleRateScaler; j++)
						sum += sourceData[(i * sampleRateScaler) + j] - dcComponent;

					destinationData[i] = sum / ((double)sampleRateScaler);
				}

				return (true);
			}
			else
			{
				// A ratio that is not a whole number gives an empty array and false.
				destinationData = new double[0];
			}

			return (false);
		}

		private static void InjectAudioByteStream()
		{
			// Takes exactly one block per call. Extra bytes stay queued for the next AddSamples
			// call.
			byte[] data = SamplesAGC.Take(SampleBlockSize).ToArray();
			SamplesAGC.RemoveRange(0, SampleBlockSize);
			LastSampleSetAGC = data;
			if (MaintainRawStream)
			{
				byte[] data2 = SamplesRaw.Take(SampleBlockSize).ToArray();
				SamplesRaw.RemoveRange(0, SampleBlockSize);
				LastSampleSetRaw = data2;
			}
			// Handlers run synchronously on the thread that called AddSamples.
			AudioMessageReceived?.Invoke(data);
		}
	}
}
