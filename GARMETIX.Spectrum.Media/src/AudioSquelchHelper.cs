/*
 * Mutes the shared wave audio output only after the squelch control has stayed squelched for 1.5
 * seconds, and unmutes it as soon as squelch opens. The helper listens to the control's
 * state-change event. A squelched report starts a timer, and the timer's elapsed handler sets the
 * static WaveAudioInterface.Squelched flag and stops itself. An open report stops the timer and
 * clears the flag. Line-level writes are sent to the control's UI thread.
 */
using System;
using System.Windows.Forms;
using System.Timers;

namespace GARMETIX.Spectrum.Media
{
    public class AudioSquelchHelper
    {


        #region Constructors

        public AudioSquelchHelper(AudioSquelch control)
        {
            SquelchTimer = new System.Timers.Timer();
            // 1500 ms is the hold-off before muting. If squelch opens within that window, the
            // timer is stopped and the flag is never set.
            SquelchTimer.Interval = 1500;
            SquelchTimer.Elapsed += new ElapsedEventHandler(SquelchTimer_Elapsed);
            Control = control;
            Control.SquelchStateChanged += new EventHandler(Control_SquelchStateChanged);
        }


        #endregion




        #region Properties


        public int LineLevel
        {
            get
            {
                if (Control != null)
                {
                    return Control.LineLevel;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (Control != null)
                {
                    // Invoke needs a window handle, so writes made before the handle exists are
                    // dropped without error.
                    if (Control.IsHandleCreated)
                    {
                        // Invoke blocks the caller until the UI thread has applied the level.
                        Control.Invoke(new MethodInvoker(() =>
                        {
                            Control.LineLevel = value;
                        }));
                    }
                }
            }
        }


        #endregion




        #region Methods


        public void Start()
        {
            if (Control != null)
            {
                // Unlike the LineLevel setter, Start writes to the control directly without
                // Invoke.
                Control.LineLevel = 0;
                Control.Visible = true;
            }
        }


        #endregion




        #region Private Methods


        private void Control_SquelchStateChanged(object sender, EventArgs e)
        {
            if ((Control != null) && (SquelchTimer != null))
            {
                if (Control.Squelched == true)
                {
                    SquelchTimer.Start();
                }
                else
                {
                    SquelchTimer.Stop();
                    GARMETIX.Spectrum.Media.Streamcoders.WaveAudioInterface.Squelched = false;
                }
            }
        }


        private void SquelchTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // This runs on a timer thread, not the UI thread. The flag is static, so every reader
            // of WaveAudioInterface sees the mute.
            GARMETIX.Spectrum.Media.Streamcoders.WaveAudioInterface.Squelched = true;
            SquelchTimer.Stop();
        }


        #endregion





        #region Private Member Variables


        private AudioSquelch Control;
        private System.Timers.Timer SquelchTimer;


        #endregion
    }
}
