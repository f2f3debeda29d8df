using System;
using System.Collections.Generic;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    /// <summary>
    /// Class for handling mathematical traces for the spectrum analyzer
    /// </summary>
    class MathematicalTrace
    {
        #region Private Variables

        /// <summary>
        /// Trace type
        /// </summary>
        MathematicalTraceType _traceType;
        /// <summary>
        /// Average trace
        /// </summary>
        double[] averageTrace;
        /// <summary>
        /// Queue of traces
        /// </summary>
        Queue<double[]> traceQueue = new Queue<double[]>();
        /// <summary>
        /// Number of traces in the running average
        /// </summary>
        int runningAverage;
        /// <summary>
        /// Trace 1 data
        /// </summary>
        TraceClass trace1;
        /// <summary>
        /// Trace 2 data
        /// </summary>
        TraceClass trace2;
        /// <summary>
        /// Internal flag for if there was a trace change
        /// </summary>
        bool typeChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="Trace1">TraceClass</param>
        /// <param name="Trace2">TraceClass</param>
        internal MathematicalTrace(TraceClass Trace1, TraceClass Trace2)
        {
            // The setter below runs before trace1 and trace2 are assigned, so its Off branch sees
            // trace2 null and skips the array fill. Keep the fields assigned after these property
            // calls, or that branch would read trace1.Length on null.
            PerformTraces = false;
            TraceType = MathematicalTraceType.Off;
            // Length of the average window in sweeps once it is full.
            AverageCount = 10;
            trace1 = Trace1;
            trace2 = Trace2;
            // Every new sweep on trace 1 drives trace 2; nothing else recomputes it.
            trace1.Changed += Trace1_Changed;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Flag to perform the traces
        /// </summary>
        public bool PerformTraces { get; set; }
        /// <summary>
        /// Counter for the average count
        /// </summary>
        internal int AverageCount { get; set; }
        /// <summary>
        /// Type of mathematical trace
        /// </summary>
        internal MathematicalTraceType TraceType
        {
            get
            {
                return _traceType;
            }
            set
            {
                _traceType = value;

                typeChanged = true;
                // Off overwrites trace 2 with a constant array the length of trace 1, instead of
                // leaving the last held trace showing.
                if (_traceType == MathematicalTraceType.Off)
                {
                    PerformTraces = false;
                    if (trace2 != null)
                    {
                        double[] y = new double[trace1.Length];
                        for (int i = 0; i < trace1.Length; i++)
                            y[i] = -1000d;
                        trace2.Y = y;
                    }
                }
                else
                {
                    typeChanged = true;
                    PerformTraces = true;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Call to reset all trace holds
        /// </summary>
        public void ResetHolds()
        {
            // Setting typeChanged makes the next sweep reseed Min/Max holds. Clearing the count
            // and queue restarts the average from a single sweep.
            typeChanged = true;
            runningAverage = 0;
            traceQueue.Clear();
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Fires when trace 1 changes
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void Trace1_Changed(object sender, EventArgs e)
        {
            // While Off (PerformTraces false) sweeps are ignored entirely, and trace 2 keeps what
            // the Off branch gave it. A marker change before the first sweep raises Changed with
            // no trace yet; it is skipped, or the average would queue a null trace.
            if (PerformTraces && trace1.Y != null)
            {
                //set trace X = Trace1 X
                trace2.X = trace1.X;

                double[] y = new double[trace1.Length];

                // Seeding happens on the first sweep after a type change or ResetHolds, before
                // that sweep is folded in.
                if (typeChanged)
                {
                    switch (TraceType)
                    {
                        case MathematicalTraceType.Average:
                            runningAverage = 0;
                            traceQueue.Clear();
                            break;
                        case MathematicalTraceType.Minimum:
                            for (int i = 0; i < y.Length; i++)
                                y[i] = double.MaxValue;
                            trace2.Y = y;
                            break;
                        case MathematicalTraceType.Maximum:
                            for (int i = 0; i < y.Length; i++)
                                y[i] = double.MinValue;
                            trace2.Y = y;
                            break;
                        case MathematicalTraceType.Normal:
                            trace2.Y = trace1.Y;
                            break;
                    }
                    typeChanged = false;
                }
                //Compute the hold traces
                try
                {
                    switch (TraceType)
                    {
                        case MathematicalTraceType.Average:
                            // Growing phase: avg = (avg*(k-1)+new)/k. With k=3, avg 2 and new 5:
                            // (2*2+5)/3 = 3.
                            if (runningAverage < AverageCount) // runningAverage increases until the max average count is reached. 
                                runningAverage++;
                            traceQueue.Enqueue(trace1.Y); //Get the new data trace
                            // The queue length tells the phase: it passes AverageCount only once the
                            // window was already full, so only then is the oldest trace taken out.
                            if (traceQueue.Count == 1) // If the first trace, the average trace = the new data trace.
                                averageTrace = (double[])trace1.Y.Clone();
                            else if (traceQueue.Count <= AverageCount)
                                for (int i = 0; i < trace1.Length; i++)  // If a subsequent trace avaraging for the max count, calculate the running average
                                    averageTrace[i] = ((averageTrace[i] * (runningAverage - 1)) + trace1.Y[i])/runningAverage;

                            else // Must now be at the max count. Perform the trace average using a queue.
                            {
                                // Sliding phase: avg += (new - oldest)/N. With N=10, avg -50, new
                                // -40 and oldest -60: -50 + 20/10 = -48.
                                var oldTrace = traceQueue.Dequeue(); // Remove the oldest trace in position 0. 
                                for (int i = 0; i < trace1.Length; i++)
                                    averageTrace[i] = averageTrace[i] + ((trace1.Y[i] - oldTrace[i])/runningAverage);
                                                                     
                            }
                            trace2.Y = averageTrace;
                            break;
                        // Any exception in this block is swallowed. In the Min/Max cases, y is
                        // assigned only after the loop, so trace 2 keeps its previous values for
                        // that sweep.
                        case MathematicalTraceType.Minimum:
                            for (int i = 0; i < trace1.Length; i++)
                                y[i] = Math.Min(trace1.Y[i], trace2.Y[i]);
                            trace2.Y = y;
                            break;
                        case MathematicalTraceType.Maximum:
                            for (int i = 0; i < trace1.Length; i++)
                                y[i] = Math.Max(trace1.Y[i], trace2.Y[i]);
                            trace2.Y = y;
                            break;
                        case MathematicalTraceType.Normal:
                            trace2.Y = trace1.Y;
                            break;
                    }
                }
                catch
                {
                    //ignore
                }
            }
        }

        #endregion
    }
}
