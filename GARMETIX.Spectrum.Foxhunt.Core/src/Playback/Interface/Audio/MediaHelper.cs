/*
 * Turns a stream of 32-bit float samples into per-bin minimum and maximum arrays, then draws a
 * window of those bins into a PictureBox as a waveform. AudioStreamToFloatArray reduces each chunk
 * of sampleBinSize samples to one min and max pair. DrawNormalizedAudio centres a window on
 * binPosition, merges binsPerPixel bins into each pixel column and adds a red position marker.
 * ScreenParams carries the last drawn window between calls so an unchanged view is not redrawn.
 * The vertical mapping expects samples between -1 and 1.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.Audio
{
    public static class MediaHelper
    {
        /// <summary>
        /// Example: a 4000-byte stream holds 1000 floats; with sampleBinSize 256 that gives
        /// ceil(3.906) = 4 bins, and the last bin holds 232 samples.
        /// </summary>
        public static void AudioStreamToFloatArray(Stream stream, ref float[] minData, ref float[] maxData, int sampleBinSize)
        {
            // Since we are counting floats
            int sampleCount = (int)Math.Ceiling(((double)stream.Length / 4) / sampleBinSize);

            int currentPos = 0;
            // The caller's arrays are replaced, not filled in place, hence the ref parameters.
            minData = new float[sampleCount];
            maxData = new float[sampleCount];

            // Declare the arrays to hold the data
            float[] samples = new float[sampleBinSize];
            // Each pass reads until one bin's worth of bytes is filled, so one loop pass fills one bin.
            byte[] bytes = new byte[sampleBinSize * 4];

            int read = 0;
            // ReadFully returns 0 only at end of stream, which ends the loop.
            while ((read = ReadFully(stream, bytes)) != 0)
            {
                // Read in the bytes and convert to singles
                for (int b = 0; b < read / 4; b++)
                {
                    // BitConverter reads in machine byte order. Bytes left over from a partial
                    // float at the end are ignored.
                    samples[b] = BitConverter.ToSingle(bytes, b * 4);
                }

                // Starting from the opposite extremes lets the first sample set both values.
                float min = float.MaxValue, max = float.MinValue;

                for (int i = 0; i < read / 4; i++)
                {
                    float sample = samples[i];
                    min = sample < min ? sample : min;
                    max = sample > max ? sample : max;
                }

                minData[currentPos] = min;
                maxData[currentPos] = max;

                currentPos++;
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so this keeps reading until the
        /// buffer is full or Read returns 0. A short total therefore means end of stream.
        /// </summary>
        private static int ReadFully(Stream stream, byte[] buffer)
        {
            int total = 0;
            int n;
            while (total < buffer.Length && (n = stream.Read(buffer, total, buffer.Length - total)) != 0)
            {
                total += n;
            }
            return total;
        }

        #region Drawing Graphics
        /// <summary>
        /// Reuses the PictureBox's bitmap when it exists and has the same width. A new width gets a
        /// new bitmap and forces a redraw even if the window is unchanged.
        /// </summary>
        public static void DrawNormalizedAudio(ref float[] minData, ref float[] maxData, int binsPerPixel, int binPosition, ScreenParams lastParams, PictureBox pb)
        {
            bool forceRedraw = false;

            Bitmap gfx;
            if (pb.Image == null)
            {
                gfx = new Bitmap(pb.Width, pb.Height);
            }
            else
            {
                gfx = (Bitmap)pb.Image;
            }
            if (gfx.Width != pb.Width)
            {
                gfx = new Bitmap(pb.Width, pb.Height);
                forceRedraw = true;
            }

            // The drawing area is inset 5 pixels on each side; width and height describe that
            // inner area.
            int padding = 5;
            int width = gfx.Width - (2 * padding);
            int height = gfx.Height - (2 * padding);

            // Force to be at least 1
            if (binsPerPixel < 1)
                binsPerPixel = 1;

            // Start to align correctly
            int binCount = width * binsPerPixel;
            int totalDataCount = minData.Length;


            // Centres the window on binPosition and aligns startBin to a multiple of binsPerPixel.
            // Example: width 100 and binsPerPixel 2 give binCount 200; binPosition 500 gives
            // startBin 400 and stopBin 600.
            int startBin = (int)(((double)(binPosition - (binCount / 2))) / binsPerPixel) * binsPerPixel;
            int stopBin = (int)Math.Ceiling(((double)(startBin + binCount) / binsPerPixel)) * binsPerPixel;

            // Correct bad values
            if (startBin < 0)
            {
                startBin = 0;
                stopBin = startBin + binCount;
                if (stopBin > totalDataCount)
                    stopBin = totalDataCount;
            }
            if (stopBin > totalDataCount)
            {
                stopBin = totalDataCount;
                startBin = stopBin - binCount;
                if (startBin < 0)
                    startBin = 0;
            }

            // Pixel column of the position marker. Example: (500 - 400) / 200 * 100 = 50, the
            // middle.
            int redrawLinePixel = (int)(((double)(binPosition - startBin) / binCount) * width);

            // If the bins are the same then skip
            if (!forceRedraw && redrawLinePixel == lastParams.PositionLinePixel && startBin == lastParams.StartBin && stopBin == lastParams.StopBin)
                return;

            // ScreenParams is a class, so these values reach the caller for the next call's
            // comparison.
            lastParams.PositionLinePixel = redrawLinePixel;
            lastParams.StartBin = startBin;
            lastParams.StopBin = stopBin;

            using (Graphics g = Graphics.FromImage(gfx))
            {
                g.Clear(Color.Black);

                g.DrawLine(Pens.DarkGray, padding, height / 2 + padding, padding + width - 1, height / 2 + padding);

                Pen draw = Pens.DodgerBlue;
                // Column i covers bins from startBin + i*binsPerPixel up to the next column's
                // start, cut at stopBin. Columns past the data get an empty range, and the check
                // below skips them.
                for (int i = 0; i < width; i++)
                {
                    int index = startBin + (int)(1.0 * i * binsPerPixel);
                    int final = startBin + (int)(1.0 * (i + 1) * binsPerPixel);

                    if (final > stopBin)
                        final = stopBin;

                    float min = float.MaxValue, max = float.MinValue;
                    for (int j = index; j < final; j++)
                    {
                        min = minData[j] < min ? minData[j] : min;
                        max = maxData[j] > max ? maxData[j] : max;
                    }

                    if (min != float.MaxValue && max != float.MinValue)
                    {
                        // Maps a sample from -1..1 to pixels: 1 lands at the top edge (padding), 0
                        // in the middle and -1 at padding + height.
                        int s0 = padding + height - (int)(((max + 1.0f) * 0.5) * height);
                        int s1 = padding + height - (int)(((min + 1.0f) * 0.5) * height);

                        g.DrawLine(draw, i + padding, s0, i + padding, s1);
                    }
                }


                g.DrawLine(Pens.Red, redrawLinePixel + padding, padding, redrawLinePixel + padding, height + padding);
            }

            // Needed so that a newly created bitmap is shown.
            pb.Image = gfx;
        }
        #endregion
    }

    /// <summary>
    /// Last drawn window. The -1 starting values cannot equal a clamped startBin, so the first draw
    /// always happens.
    /// </summary>
    public class ScreenParams
    {
        public float BinsPerPixel = -1;
        public int PositionBin = -1;
        public int PositionLinePixel = -1;
        public int StartBin = -1;
        public int StopBin = -1;
        public int DisplayWidth = -1;
    }
}
