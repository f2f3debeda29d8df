using System;

namespace GARMETIX.Spectrum.UI
{
    /// <summary>
    /// Raised by NumPad.Input when the pad is closed with a key.
    /// </summary>
    public class DisplayEventArgs : EventArgs
    {
        /// <summary>
        /// The key that closed the pad. The pad's users spell the two keys differently (OK,
        /// Enter, enter / Cancel, cancel), so the spellings are one value each.
        /// </summary>
        public enum ButtonType
        {
            OK,
            Cancel,
            Enter = OK,
            enter = OK,
            cancel = Cancel
        }

        public DisplayEventArgs(ButtonType button, string message)
        {
            Button = button;
            Message = message;
        }

        public ButtonType Button { get; private set; }

        /// <summary>
        /// The pad's title without a trailing " =": the setting the value is for.
        /// </summary>
        public string Message { get; private set; }
    }
}
