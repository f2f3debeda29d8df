using System;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_BB60
{
	/// <summary>
	/// Derives directly from System.Exception, so a catch for SH_Exception sees only errors thrown
	/// as this type. Use the (message, inner) constructor when wrapping a lower-level failure, so
	/// its cause stays in InnerException.
	/// </summary>
	public class SH_Exception : System.Exception
    {

        #region SH_Exception

        #region SH_Exception()

        /// <summary>
        /// Initializes a new instance of the <see cref="SH_Exception"/> class.
        /// </summary>
        public SH_Exception()
        {

        }

        #endregion

        #region SH_Exception(string message)

        /// <summary>
        /// Initializes a new instance of the <see cref="SH_Exception"/> class.
        /// </summary>
        /// <param name="message">The message used to create the exception.</param>
        public SH_Exception(string message)
            : base(message)
        {

        }

        #endregion

        #region SH_Exception(string message, System.Exception inner)

        /// <summary>
        /// Initializes a new instance of the <see cref="SH_Exception"/> class.
        /// </summary>
        /// <param name="message">The message used to create the exception.</param>
        /// <param name="inner">The inner exception.</param>
        public SH_Exception(string message, Exception inner)
            : base(message, inner)
        {

        }

        #endregion

        #endregion

    }

}
