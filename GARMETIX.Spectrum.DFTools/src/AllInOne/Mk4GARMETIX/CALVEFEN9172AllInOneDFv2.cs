/*
 * Realigns a byte stream from a sound card, checks stereo sample blocks against level and jump
 * limits, and low-pass filters and decimates a signal. ByteAlignment scans each buffer for 255
 * bytes that recur in one of six lanes at set gaps. Once one lane wins for ten calls in a row, it
 * delays later buffers by that lane's shift and carries the tail of each buffer into the head of
 * the next. ChannelVerification keeps a running tally of passing and failing left/right blocks.
 * Decimator runs an online FIR filter and keeps every M-th output.
 */
using System;
using System.Collections;
using System.Linq;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    public class ByteAlignment
    {
        /// <summary>
        /// Lane index, 0 to 5, that is currently used for alignment, or -1 until a lane has been
        /// confirmed; it indexes RequiredBitShifts.
        /// </summary>
        public int ResetByte = -1;

        /// <summary>
        /// Bit delay for each lane. Every value is a multiple of 8, so the shift moves whole bytes;
        /// for example, lane 4 gives 40 bits, which is five bytes.
        /// </summary>
        private readonly int[] RequiredBitShifts = new int[] { 24, 16, 8, 0, 40, 32 };
        private readonly int NewResetByteCyclesRequired = 10;
        private readonly int ResetDetectionsRequired = 2;
        /// <summary>
        /// Gaps in bytes between successive 255 bytes in one lane that count as a reset pattern;
        /// each is a multiple of six, matching the lane stride.
        /// </summary>
        private readonly int[] AllowableResetByteCounts = new int[] { 474, 480, 486, 570, 576, 582 };
        private int RequestedResetByte = -1;
        /// <summary>
        /// Index of the last 255 byte seen in each lane. It survives across calls, so a gap can
        /// span two buffers.
        /// </summary>
        private int[] LastSampleNo = new int[] { -1, -1, -1, -1, -1, -1 };
        private int ResetByteCycleCounter;
        private int BitOffset;
        private byte[] LastSamples;

        public int OffsetBytes
        {
            get
            {
                return BitOffset / 8;
            }
        }

        public byte[] ShiftStream(byte[] samples)
        {
            int detectedResetByte = ResetByteCheck(samples);
            // A candidate lane must come back from ResetByteCheck on ten consecutive calls before
            // it replaces ResetByte. A call that finds no lane, or finds the current lane, zeroes
            // the count, and a different candidate restarts the count at one.
            if (detectedResetByte != -1 && detectedResetByte != ResetByte)
            {
                if (detectedResetByte != RequestedResetByte)
                {
                    RequestedResetByte = detectedResetByte;
                    ResetByteCycleCounter = 0;
                }
                ResetByteCycleCounter++;
                if (ResetByteCycleCounter == NewResetByteCyclesRequired)
                {
                    ResetByteCycleCounter = 0;
                    ResetByte = detectedResetByte;
                    BitOffset = RequiredBitShifts[ResetByte];
                }
            }
            else
            {
                ResetByteCycleCounter = 0;
            }

            byte[] alignedSamples;
            // On the first call, or with a zero offset, an unchanged copy is returned because
            // there is no previous tail to borrow.
            if (LastSamples != null && BitOffset != 0)
            {
                // BitArray numbers bits byte by byte, least significant bit first. With BitOffset
                // 16, output bytes 0 and 1 are the last two bytes of the previous buffer and
                // output byte k is input byte k-2; the last two input bytes then lead the next
                // call's output. The loops use BufferSize, so samples is expected to be exactly
                // that long.
                var currentBits = new BitArray(samples);
                var previousBits = new BitArray(LastSamples);
                var shiftedBits = new BitArray(currentBits.Length);
                int totalBits = SoundCard.ConfigSoundCard.BufferSize * 8;
                for (int i = 0; i < BitOffset; i++)
                {
                    shiftedBits[i] = previousBits[totalBits - BitOffset + i];
                }
                for (int i = BitOffset; i < totalBits; i++)
                {
                    shiftedBits[i] = currentBits[i - BitOffset];
                }
                alignedSamples = new byte[SoundCard.ConfigSoundCard.BufferSize];
                shiftedBits.CopyTo(alignedSamples, 0);
            }
            else
            {
                alignedSamples = samples.ToArray();
            }
            // A copy is kept so that later changes to the caller's array do not alter the tail
            // used next time.
            LastSamples = samples.ToArray();
            return alignedSamples;
        }

        /// <summary>
        /// Returns the lane with the most detections, or -1 if none. Ties keep the lower lane
        /// because the comparison is strict.
        /// </summary>
        private int ResetByteCheck(byte[] samples)
        {
            int[] consecutiveCounts = new int[6];
            int[] detections = new int[6];
            // Walks the buffer in blocks of six, so BufferSize must be a multiple of six for every
            // index to be in range.
            for (int block = 0; block < SoundCard.ConfigSoundCard.BufferSize; block += 6)
            {
                for (int lane = 0; lane < consecutiveCounts.Length; lane++)
                {
                    int index = block + lane;
                    if (samples[index] != 255)
                    {
                        continue;
                    }

                    if (LastSampleNo[lane] == -1)
                    {
                        LastSampleNo[lane] = index;
                        continue;
                    }

                    // A negative distance means the earlier 255 came from the previous buffer. For
                    // example, with a 6000-byte buffer, hits at 5760 and then at 240 give 240 -
                    // 5760 + 6000 = 480, which is an allowed gap.
                    int distance = index - LastSampleNo[lane];
                    if (distance < 0)
                    {
                        distance += SoundCard.ConfigSoundCard.BufferSize;
                    }

                    bool allowed = AllowableResetByteCounts.Contains(distance);
                    LastSampleNo[lane] = index;
                    if (allowed)
                    {
                        consecutiveCounts[lane]++;
                    }
                    else
                    {
                        consecutiveCounts[lane] = 0;
                    }

                    // A hit counts as a detection once its lane has had at least two allowed gaps
                    // in a row; a disallowed gap drops the run back to zero.
                    if (consecutiveCounts[lane] >= ResetDetectionsRequired)
                    {
                        detections[lane]++;
                    }
                }
            }

            int mostDetections = 0;
            int resetByte = -1;
            for (int lane = 0; lane < detections.Length; lane++)
            {
                if (detections[lane] > mostDetections)
                {
                    mostDetections = detections[lane];
                    resetByte = lane;
                }
            }
            return resetByte;
        }
    }

    public class ChannelVerification
    {
        private int badSampleCount;
        private int goodSampleCount;

        public bool ChannelsVerified
        {
            get
            {
                // Needs more than 75% of calls to pass. Before any call, 0.0 / 0 is NaN and the
                // comparison gives false.
                return 1.0 * goodSampleCount / ChannelsChecked > 0.75;
            }
        }

        public int ChannelsChecked
        {
            get
            {
                return badSampleCount + goodSampleCount;
            }
        }

        public void CheckSamples(float[] left, float[] right)
        {
            if (LimitCheck(left) && LimitCheck(right))
            {
                goodSampleCount++;
            }
            else
            {
                badSampleCount++;
            }
        }

        /// <summary>
        /// Fails a block if any sample is beyond ±0.95, or if it differs from the previous sample
        /// by 30% or more of that previous value. For example, 0.5 then 0.3 gives |-0.2 / 0.5| =
        /// 0.4, which fails. samples[0] is read first, so an empty array throws.
        /// </summary>
        private bool LimitCheck(float[] samples)
        {
            float lastValue = samples[0];
            for (int i = 0; i < samples.Length; i++)
            {
                float sample = samples[i];
                if (sample > 0.95f || sample < -0.95f)
                {
                    return false;
                }

                if (Math.Abs((sample - lastValue) / lastValue) >= 0.3f)
                {
                    return false;
                }

                lastValue = sample;
            }
            return true;
        }
    }

    public class Decimator
    {
        private readonly int SampleRateInput;
        private readonly int SampleRateOutput;
        private readonly int M;
        private MathNet.Filtering.FIR.OnlineFirFilter MyFilter;

        public Decimator(int sampleRateIn, int sampleRateOut, double[] coefficients)
        {
            SampleRateInput = sampleRateIn;
            SampleRateOutput = sampleRateOut;
            // Integer rate ratio; for example, 48000 to 8000 gives M = 6. The filter is built only
            // when the rates divide exactly.
            M = SampleRateInput / SampleRateOutput;
            if (SampleRateInput % SampleRateOutput == 0)
            {
                MyFilter = new MathNet.Filtering.FIR.OnlineFirFilter(coefficients);
            }
        }

        /// <summary>
        /// Without a filter, returns false with an empty array. Otherwise the filter keeps its
        /// state between calls, and each call keeps filtered indices 0, M, 2M and so on, restarting
        /// at 0 every call. So 1024 inputs with M = 6 give 170 outputs, each minus dcOffset.
        /// </summary>
        public bool ProcessSamples(double[] input, out double[] output, double dcOffset = 0)
        {
            if (MyFilter != null)
            {
                var filteredSamples = MyFilter.ProcessSamples(input);
                output = new double[filteredSamples.Length / M];
                for (int i = 0; i < output.Length; i++)
                {
                    output[i] = filteredSamples[i * M] - dcOffset;
                }
                return true;
            }
            output = new double[0];
            return false;
        }

        /// <summary>
        /// Clears the filter history so that the next block is filtered without earlier samples.
        /// </summary>
        public void Reset()
        {
            if (MyFilter != null)
            {
                MyFilter.Reset();
            }
        }
    }
}
