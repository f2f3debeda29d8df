namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    using System;

    /// <summary>
    /// </summary>
    public class ColorSelectionEventArgs : EventArgs
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSelectionEventArgs"/> class. 
        /// </summary>
        /// <param name="color">
        /// The color.
        /// </param>
        public ColorSelectionEventArgs(ColorSelection color)
        {
            // Carries one ColorSelection. Every colour has a matching Reverse value, so a handler
            // switching on SelectedColor sees eight distinct values, not four colours plus a flag.
            this.SelectedColor = color;
        }

        #endregion

        #region Public Enums

        /// <summary>
        /// </summary>
        public enum ColorSelection
        {
            /// <summary>
            /// </summary>
            Normal,

            /// <summary>
            /// </summary>
            NormalReverse,

            /// <summary>
            /// </summary>
            Orange,

            /// <summary>
            /// </summary>
            OrangeReverse,

            /// <summary>
            /// </summary>
            Grey,

            /// <summary>
            /// </summary>
            GreyReverse,

            /// <summary>
            /// </summary>
            Pink,

            /// <summary>
            /// </summary>
            PinkReverse
        }

        #endregion

        #region Fields

        /// <summary>
        /// </summary>
        public ColorSelection SelectedColor;

        #endregion
    }
}
