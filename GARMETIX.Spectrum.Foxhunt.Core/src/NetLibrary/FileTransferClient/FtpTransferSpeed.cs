/*
 * Keeps a rolling average of download speed in KB/s. UpdateByteTotal receives a running byte
 * count. Once at least one second has passed since the last sample, it records the bytes gained
 * per second. TransferSpeed averages the newest 20 samples and returns 0 before any exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.Core.NetLibrary.FileTransferClient
{
    public class FtpTransferSpeed
    {
        private long LastByteTotal = 0;
        private Stopwatch StopWatch = new Stopwatch();
        /// <summary>
        /// Newest sample first, capped at 20 by Take. The sequence is deferred: each update wraps
        /// another Concat/Take layer around the previous query, and it is evaluated when
        /// TransferSpeed enumerates it.
        /// </summary>
        private IEnumerable<double> TransferSpeeds = Enumerable.Empty<double>();

        public double TransferSpeed
        {
            get
            {
                int count = TransferSpeeds.Count();
                if (count > 0)
                    return (TransferSpeeds.Sum() / count);
                else
                    return 0;
            }
        }

        public void Reset()
        {
            LastByteTotal = 0;
            TransferSpeeds = Enumerable.Empty<double>();
            StopWatch.Reset();
        }

        /// <summary>
        /// The first call after Reset, or on a stopped watch, only starts timing, so the first
        /// sample measures from zero bytes. Calls under one second change nothing, so the gain
        /// builds into the next sample. Example: 3,145,728 bytes after 1,572,864, over 1.5 s, gives
        /// 1536 KB / 1.5 = 1024 KB/s.
        /// </summary>
        public void UpdateByteTotal(long bytes)
        {
            if (StopWatch.IsRunning == false)
            {
                Reset();
                StopWatch.Start();
                return;
            }

            double span = StopWatch.Elapsed.TotalSeconds;
            if (span >= 1)
            {
                double kb = ((bytes - LastByteTotal) / 1024D) / span;
                LastByteTotal = bytes;
                TransferSpeeds = new[] { kb }.Concat(TransferSpeeds).Take(20);
                StopWatch.Restart();
            }
        }
    }
}
