/*
 * Plays back one or more recorded data files together on a single timeline. Each added file gets
 * its own DataFileEngine in Deck, and the controller passes that engine's events on to its own
 * subscribers. Start time, stop time and the GPS centre are combined across all engines. Play
 * records a wall-clock anchor and a file-time anchor and starts a 100 ms WinForms timer. On each
 * tick the timer works out the current file time, raises PlaybackTimeChanged and asks every engine
 * to update to that time. Files must be added first, since ticks do nothing until an add sets
 * Reading.
 */
#region Using

using System;
using System.Collections.Generic;
using log4net;

#endregion

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile
{
    /// <summary>
    /// Carries a position as DateTime ticks; PlaybackTimeChanged sends the file time computed on
    /// each timer tick.
    /// </summary>
    public class DataFileControllerEventArgs
    {
        public long Ticks;

        public DataFileControllerEventArgs(long Ticks)
        {
            this.Ticks = Ticks;
        }
    }

    /// <summary>
    /// Holds the timer and the two anchors Play sets; the current file time is
    /// FileStartTimeOfCurrentPlayback plus (now minus PlaybackStartTime).
    /// </summary>
    public class DataFileControllerTimeKeeper
    {
        public System.Windows.Forms.Timer Ticker = new System.Windows.Forms.Timer();

        public DateTime FileStartTimeOfCurrentPlayback
        {
            get;
            set;
        }

        public DateTime PlaybackStartTime
        {
            get;
            set;
        }
    }

    public class DataFileController
    {
        /// <summary>
        /// The controller's own copy of the setting. Play pushes it to every engine, and a set
        /// pushes it while the timer runs. Pause sets the engines to false but leaves this field
        /// alone, so the next Play restores it.
        /// </summary>
        private bool skipUnderSpeedGPS;
        public List<DataFileEngine> Deck = new List<DataFileEngine>();
        private DataFileControllerTimeKeeper TimeKeeper = new DataFileControllerTimeKeeper();
        private static readonly ILog Logger = LogManager.GetLogger("DataFileController");

        // Constructor Method
        public DataFileController()
        {
            Reading = false;
            // 100 ms gives about ten timeline updates per second; the timer stays off until Play.
            TimeKeeper.Ticker.Interval = 100;
            TimeKeeper.Ticker.Tick += Ticker_Tick;
            TimeKeeper.Ticker.Enabled = false;
        }

        public event TimingEventHandler RequestingGPSSkip;
        public event DataFileEngineEventHandler ClearMap;
        public event DataFileEngineEventHandler DataClear;
        public event DataFileEngineEventHandler DataReady;
        public event DataFileEngineEventHandler DateTimeOutsideFileBounds;
        public event DataFileControllerEventHander PlaybackTimeChanged;

        // lat-long of center of all the GPS points in the file (bounding box)
        public Tuple<double, double> GPSCenterPoint
        {
            // Folds each engine's route bounds into one box through GetMaxExtents, starting from
            // null. With an empty Deck the box stays null and the property returns null.
            get
            {
                GPSBoundBox bbox = null;
                foreach (DataFileEngine engine in Deck)
                {
                    bbox = GPSBoundBox.GetMaxExtents(bbox, engine.GPSRouteBounds);
                }

                if (bbox == null)
                {
                    return null;
                }

                return bbox.Center();
            }
        }

        public bool Reading
        {
            get;
            private set;
        }

        public DateTime StartTime
        {
            // Earliest engine start; for example, engines starting 10:00 and 09:30 give 09:30. An
            // empty Deck returns DateTime.MaxValue, so StartTime then lies after StopTime.
            get
            {
                DateTime retval = DateTime.MaxValue;

                foreach (DataFileEngine engine in Deck)
                {
                    if (engine.StartTime < retval)
                    {
                        retval = engine.StartTime;
                    }
                }

                return retval;
            }
        }

        public DateTime StopTime
        {
            // Latest engine stop; an empty Deck returns DateTime.MinValue.
            get
            {
                DateTime retval = DateTime.MinValue;

                foreach (DataFileEngine engine in Deck)
                {
                    if (engine.StopTime > retval)
                    {
                        retval = engine.StopTime;
                    }
                }

                return retval;
            }
        }

        /// <summary>
        /// Handlers are attached before LoadFile, so events the engine raises while loading are
        /// already passed on. The engine's load is given Deck.Count before the add, so the first
        /// file gets 0 and the second 1. The returned start ticks suit Play's currentPosition.
        /// </summary>
        public long AddCassette(string filename)
        {
            DataFileEngine newEngine = new DataFileEngine();
            newEngine.DateTimeOutsideFileBounds += DateTimeOutsideFileBoundsEvent;
            newEngine.DataReady += DataReadyEvent;
            newEngine.DataClear += DataClearEvent;
            newEngine.ClearMap += ClearMapEvent;

            // Replay
            newEngine.LoadFile(Deck.Count, filename);

            // Add Deck
            Deck.Add(newEngine);

            // Must have a file loaded before trying to read it
            Reading = true;

            return newEngine.StartTime.Ticks;
        }

        /// <summary>
        /// Works like AddCassette for each name in turn, giving successive Deck.Count values. The
        /// returned ticks follow the order of filenames. Reading becomes true even when the array
        /// is empty.
        /// </summary>
        public long[] AddCassettes(string[] filenames)
        {
            List<long> startTimeTicks = new List<long>();
            for (int i = 0; i < filenames.Length; i++)
            {
                DataFileEngine newEngine = new DataFileEngine();
                newEngine.DateTimeOutsideFileBounds += DateTimeOutsideFileBoundsEvent;
                newEngine.DataReady += DataReadyEvent;
                newEngine.DataClear += DataClearEvent;
                newEngine.ClearMap += ClearMapEvent;

                // Replay
                newEngine.LoadFile(Deck.Count, filenames[i]);

                startTimeTicks.Add(newEngine.StartTime.Ticks);
                Deck.Add(newEngine);
            }

            // Must have a file loaded before trying to read it
            Reading = true;

            return startTimeTicks.ToArray();
        }

        /// <summary>
        /// The timer is stopped and Reading cleared before any engine closes, so no tick starts an
        /// update on a file being closed. Deck itself is not emptied.
        /// </summary>
        public void CloseFiles()
        {
            TimeKeeper.Ticker.Enabled = false;
            Reading = false;

            System.Threading.Thread.Sleep(200);

            foreach (DataFileEngine engine in Deck)
            {
                engine.CloseFile();
            }
        }

        /// <summary>
        /// Returns one result per engine, in Deck order.
        /// </summary>
        public List<DataFileEngineFastForwardResult> GetBearingsFromTime(DateTime timeStart, DateTime timeEnd)
        {
            List<DataFileEngineFastForwardResult> retval = new List<DataFileEngineFastForwardResult>();
            foreach (DataFileEngine engine in Deck)
            {
                retval.Add(engine.GetBearingsFromTime(timeStart, timeEnd));
            }

            return retval;
        }

        public List<DataFileEngineFastForwardResult> GetDMMVoltagesFromTime(DateTime timeStart, DateTime timeEnd)
        {
            List<DataFileEngineFastForwardResult> retval = new List<DataFileEngineFastForwardResult>();
            foreach (DataFileEngine engine in Deck)
            {
                retval.Add(engine.GetBearingsFromTime(timeStart, timeEnd));
            }

            return retval;
        }

        /// <summary>
        /// Linear search for the first engine whose ID matches; returns null when none does.
        /// </summary>
        public DataFileEngine GetCassetteByID(int id)
        {
            foreach (DataFileEngine c in Deck)
            {
                if (c.ID == id)
                {
                    return c;
                }
            }

            return null;
        }

        /// <summary>
        /// Indexes Deck by list position, not by ID; an out-of-range id throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DataFileEngineFastForwardResult GetNextDForGPSData(int id, DateTime timeStart)
        {
            return Deck[id].GetNextDForGPSData(timeStart);
        }

        public List<DataFileEngineFastForwardResult> GetNextDForGPSData(DateTime timeStart)
        {
            List<DataFileEngineFastForwardResult> retval = new List<DataFileEngineFastForwardResult>();
            foreach (DataFileEngine engine in Deck)
            {
                retval.Add(engine.GetNextDForGPSData(timeStart));
            }

            return retval;
        }

        /// <summary>
        /// Only stops the timer; the anchors stay as they are, and the next Play replaces them.
        /// </summary>
        public void Pause()
        {
            TimeKeeper.Ticker.Enabled = false;
            foreach (DataFileEngine engine in Deck)
            {
                engine.SkipUnderSpeedGPS = false;
            }
        }

        public void PerformFullDataUpdate(DateTime searchID, bool hideDFMessage)
        {
            PerformFullDataUpdate(searchID, hideDFMessage, false);
        }

        /// <summary>
        /// Engines are updated in Deck order. While the timer runs, the first engine returning a
        /// time other than MinValue raises RequestingGPSSkip with that time and ends the pass, so
        /// later engines are not updated on that tick. With the timer off, return values are
        /// ignored and every engine is updated. An exception is logged and swallowed, and any
        /// remaining engines are skipped.
        /// </summary>
        public void PerformFullDataUpdate(DateTime searchID, bool hideDFMessage, bool forceHardSearch)
        {
            try
            {
                foreach (DataFileEngine engine in Deck)
                {
                    DateTime retval = engine.PerformFullDataUpdate(searchID, hideDFMessage, forceHardSearch);
                    if (retval != DateTime.MinValue && TimeKeeper.Ticker.Enabled)
                    {
                        RequestingGPSSkip?.Invoke(this, new TimingEventArgs(retval.Ticks));

                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Update from File Triggers some exception", ex);
            }
        }

        public bool SkipUnderSpeedGPS
        {
            get
            {
                return skipUnderSpeedGPS;
            }

            // Engines receive the new value only while playing; otherwise Play applies it later.
            set
            {
                skipUnderSpeedGPS = value;
                if (TimeKeeper.Ticker.Enabled)
                {
                    foreach (DataFileEngine engine in Deck)
                    {
                        engine.SkipUnderSpeedGPS = skipUnderSpeedGPS;
                    }
                }
            }
        }

        /// <summary>
        /// currentPosition is a file time in DateTime ticks, such as a value returned by
        /// AddCassette.
        /// </summary>
        public void Play(long currentPosition)
        {
            foreach (DataFileEngine engine in Deck)
            {
                engine.SkipUnderSpeedGPS = SkipUnderSpeedGPS;
            }

            TimeKeeper.PlaybackStartTime = DateTime.Now;
            TimeKeeper.FileStartTimeOfCurrentPlayback = new DateTime(currentPosition);

            TimeKeeper.Ticker.Enabled = true;
        }

        private void ClearMapEvent(DataFileEngineEventArgs e)
        {
            ClearMap?.Invoke(e);
        }

        private void DataClearEvent(DataFileEngineEventArgs e)
        {
            DataClear?.Invoke(e);
        }

        private void DataReadyEvent(DataFileEngineEventArgs e)
        {
            DataReady?.Invoke(e);
        }

        private void DateTimeOutsideFileBoundsEvent(DataFileEngineEventArgs e)
        {
            DateTimeOutsideFileBounds?.Invoke(e);
        }

        private void OnPlaybackTimeChanged(long ticks)
        {
            PlaybackTimeChanged?.Invoke(new DataFileControllerEventArgs(ticks));
        }

        private void Ticker_Tick(object sender, EventArgs e)
        {
            // Example: Play at wall time 15:00:00.0 with position 12:00:00.0; a tick at 15:00:02.5
            // gives a span of 2.5 s and file time 12:00:02.5.
            if (Reading)
            {
                TimeSpan timeSpanSincePlayStart = new TimeSpan(DateTime.Now.Ticks - TimeKeeper.PlaybackStartTime.Ticks);
                DateTime dateTimeOfCurrentPlayback = TimeKeeper.FileStartTimeOfCurrentPlayback + timeSpanSincePlayStart;

                OnPlaybackTimeChanged(dateTimeOfCurrentPlayback.Ticks);
                // Uses the shorter overload, so the DF message is shown and no hard search is
                // forced.
                PerformFullDataUpdate(dateTimeOfCurrentPlayback, false);
            }
        }
    }
}
