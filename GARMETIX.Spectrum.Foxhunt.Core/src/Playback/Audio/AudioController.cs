/*
 * Plays back a set of recorded audio files, called cassettes, against a shared playback position
 * measured in ticks. AddCassette or AddCassettes appends an output and its start tick to two
 * parallel lists, so one index names the same cassette in both. Play chooses at most one cassette
 * from CassettesToUse whose start has been reached, pauses the other listed ones and seeks the
 * chosen one to its offset. CloseFiles closes every output and empties both lists, after which
 * indices restart at zero.
 */
using GARMETIX.Spectrum.Media.Streamcoders;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Audio
{
    public class AudioController
    {
        public List<int> CassettesToUse { get; set; }

        public bool CassetteEnabled { get; set; }

        /// <summary>
        /// Reading returns the first output's volume, or 1 when the deck is empty; writing applies
        /// the value to every output currently in the deck.
        /// </summary>
        public float Volume
        {
            get
            {
                if (Deck.Count == 0)
                    return 1;
                else
                    return Deck[0].Volume;
            }
            set
            {
                foreach (AudioOutputToolbox output in Deck)
                    output.Volume = value;
            }
        }

        private List<AudioOutputToolbox> Deck = new List<AudioOutputToolbox>();
        private List<long> DeckStartTime = new List<long>();

        public AudioController()
        {

        }
        /// <summary>
        /// The output is appended even when neither an mp4 nor a wav file exists or loading throws,
        /// so indices stay aligned for callers; its Loaded flag then tells whether it can play. The
        /// mp4 file wins when both exist.
        /// </summary>
        public void AddCassette(string filename, long startTimeTicks)
        {
            AudioOutputToolbox output = new AudioOutputToolbox();
            try
            {
                if (File.Exists(Path.ChangeExtension(filename, "mp4")))
                    output.LoadFile(Path.ChangeExtension(filename, "mp4"));
                else if (File.Exists(Path.ChangeExtension(filename, "wav")))
                    output.LoadFile(Path.ChangeExtension(filename, "wav"));
            }
            catch { }
            Deck.Add(output);
            DeckStartTime.Add(startTimeTicks);
        }
        /// <summary>
        /// Same as AddCassette for each file; startTimeTicks is read at the same index, so it needs
        /// at least as many entries as filenames.
        /// </summary>
        public void AddCassettes(string[] filenames, long[] startTimeTicks)
        {
            for (int k = 0; k < filenames.Length; k++)
            {
                AudioOutputToolbox output = new AudioOutputToolbox();
                try
                {
                    if (File.Exists(Path.ChangeExtension(filenames[k], "mp4")))
                        output.LoadFile(Path.ChangeExtension(filenames[k], "mp4"));
                    else if (File.Exists(Path.ChangeExtension(filenames[k], "wav")))
                        output.LoadFile(Path.ChangeExtension(filenames[k], "wav"));
                }
                catch { }
                Deck.Add(output);
                DeckStartTime.Add(startTimeTicks[k]);
            }
        }
        public void CloseFiles()
        {
            foreach (AudioOutputToolbox output in Deck)
                output.CloseFile();
            Deck.Clear();
            DeckStartTime.Clear();
        }
        /// <summary>
        /// One flag per deck index, in insertion order, true when that output loaded a file.
        /// </summary>
        public List<bool> GetAvailableAudioSources()
        {
            List<bool> avail = new List<bool>();
            foreach (AudioOutputToolbox output in Deck)
                avail.Add(output.Loaded);
            return avail;
        }
        public void Play(long currentPosition)
        {
            int idUsed = -1;
            if (Deck.Count > 0 && CassetteEnabled)
            {
                // Scanning from the end means the last listed cassette whose start has passed
                // wins. Example: CassettesToUse [0, 2] with starts 100 and 500 at position 300
                // skips 2 (300 < 500) and picks 0.
                for (int k = CassettesToUse.Count - 1; k >= 0; k--)
                {
                    int id = CassettesToUse[k];
                    if (id >= 0 && id < Deck.Count && currentPosition >= DeckStartTime[id])
                    {
                        idUsed = id;
                        break;
                    }
                }
            }

            // Listed cassettes other than the chosen one are paused, so at most one of them plays
            // at a time.
            if (CassettesToUse != null)
                foreach (int id in CassettesToUse)
                    if (id != idUsed && id >= 0 && id < Deck.Count)
                        if (Deck[id].Loaded)
                            Deck[id].Pause();

            if (idUsed != -1)
            {
                // Seeks into the file by the time elapsed since its start; in the example above
                // the offset is 200 ticks.
                long timeOffsetTicks = currentPosition - DeckStartTime[idUsed];
                if (timeOffsetTicks >= 0)
                    if (Deck[idUsed].Loaded)
                        Deck[idUsed].Play(TimeSpan.FromTicks(timeOffsetTicks));
            }
        }

        public void Pause()
        {
            foreach (AudioOutputToolbox output in Deck)
                if (output.Loaded)
                    output.Pause();
        }
        /// <summary>
        /// Ids outside the deck are skipped rather than raising.
        /// </summary>
        public void Pause(List<int> ids)
        {
            foreach (int id in ids)
                if (Deck.Count > 0 && id >= 0 && id < Deck.Count)
                    if (Deck[id].Loaded)
                        Deck[id].Pause();
        }
    }
    public class AudioControllerEventArgs
    {
        public AudioControllerEventArgs(List<bool> sources)
        {
            AvailableAudioSources = sources;
        }
        public List<bool> AvailableAudioSources { get; set; }
    }
}
