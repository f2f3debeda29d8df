// Stand-in for WaveLib.AudioMixer (winmm mixer API, Windows only). There is no sound device here, so
// the recording mixer has no lines; the members are those SoundDF calls.
using System.Collections.Generic;

namespace WaveLib.AudioMixer
{
    public enum Channel { Left, Right }

    public class MixerDetail
    {
        public string MixerName { get; set; }
    }

    public class Mixer
    {
        public MixerDetail DeviceDetail { get; } = new MixerDetail();
        public List<MixerLine> UserLines { get; } = new List<MixerLine>();
    }

    public class MixerLine
    {
        public Mixer Mixer { get; set; }
        public Channel Channel { get; set; }
        public int Volume { get; set; }
        public int VolumeMax { get; set; } = 65535;
    }

    public class Mixers
    {
        public Mixers(bool recordingOnly)
        {
        }

        public Mixer Recording { get; } = new Mixer();
    }
}
