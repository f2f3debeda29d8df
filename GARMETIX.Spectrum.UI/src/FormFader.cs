/*
 * Fades a form in or out by stepping its Opacity in a loop that sleeps 20 ms between steps, with
 * each change marshalled to the form's UI thread through Invoke. FadeOpen and FadeClose block the
 * calling thread for roughly the fade time. Called on the form's own UI thread, they would hold up
 * its message loop for the whole fade. Fade times are clamped to 250–2000 ms by their setters.
 */
using System.Windows.Forms;
using System.Threading;

namespace GARMETIX.Spectrum.UI
{
    public class FormFader
    {
        /// <summary>
        /// Both defaults are 500 ms, inside the range the setters enforce.
        /// </summary>
        int fadeInTime = 500;
        int fadeOutTime = 500;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="form">Form to control the fading of</param>
        public FormFader(Form form)
        {
            Host = form;
        }

        /// <summary>
        /// Time in ms (250-2000) to complete the fade in
        /// </summary>
        public int FadeInTime {
            get { return fadeInTime; }
            set
            {
                // Out-of-range values are clamped, not rejected: 100 becomes 250 and 5000 becomes
                // 2000.
                if (value < 250)
                    value = 250;
                if (value > 2000)
                    value = 2000;

                fadeInTime = value;
            } 
        }

        /// <summary>
        /// Time in ms (250-2000) to complete fade out
        /// </summary>
        public int FadeOutTime
        {
            get { return fadeOutTime; }
            set
            {
                // Same clamping as FadeInTime, for example 3000 is stored as 2000.
                if (value < 250)
                    value = 250;
                if (value > 2000)
                    value = 2000;

                fadeOutTime = value;
            }
        }

        /// <summary>
        /// General form field
        /// </summary>
        public Form Host { get; set; }

        /// <summary>
        /// opacity of a form
        /// </summary>
        public double Opacity
        {
            get
            {
                return Host.Opacity;
            }
            set
            {
                // Before the form has a window handle, Invoke cannot run, so the new opacity is
                // silently dropped; the getter reads Host.Opacity directly without Invoke.
                if (Host.IsHandleCreated)
                {
                    Host.Invoke(new MethodInvoker(() =>
                    {
                        Host.Opacity = value;
                    }));
                }
            }
        }

        /// <summary>
        /// Fade out
        /// </summary>
        public virtual void FadeClose()
        {
            const int delay = 20;
            // Integer steps: 500 ms gives 500/20 = 25 steps of 100/25 = 4 percent; 250 ms gives
            // 250/20 = 12 steps of 100/12 = 8 percent.
            int stepSize = 100 / (FadeOutTime / delay);

            int opac = 100;
            // With a step of 4 the loop sets 100, 96, ..., 0, that is 26 sleeps of 20 ms, about
            // 520 ms.
            while (opac >= 0)
            {
                Thread.Sleep(delay);
                Opacity = opac / 100.0;
                opac -= stepSize;
            }

            // Guarantees the end value when the step does not divide 100: with a step of 8 the
            // last value in the loop is 4.
            Opacity = 0;
        }

        /// <summary>
        /// Fade in
        /// </summary>
        public virtual void FadeOpen()
        {
            // Starts fully transparent before the first sleep so the form does not flash at its
            // previous opacity.
            Opacity = 0;
            const int delay = 20;
            int stepSize = 100 / (FadeInTime / delay);

            int opac = 0;
            while (opac <= 100)
            {
                Thread.Sleep(delay);
                Opacity = opac / 100.0;
                opac += stepSize;
            }

            // Forces full opacity, since the loop can end below 100 percent when the step leaves a
            // remainder (8 percent steps stop at 96).
            Opacity = 1;
        }
    }
}
