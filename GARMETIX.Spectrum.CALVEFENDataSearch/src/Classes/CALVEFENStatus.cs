namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base.Classes
{
    #region Class CALVEFENStatus
    /// <summary>
    /// Application class to return the live CALVEFEN Status
    /// </summary>
    public class CALVEFENStatus
    {
        #region Status Events and Delegates

        public delegate void StatusUpdateEventHandler(object sender, StatusUpdateEventArgs e);
        public event StatusUpdateEventHandler CALVEFENStatusChanged;

        /// <summary>
        /// Helper to invoke the CALVEFENStatusChanged event;
        /// reports a status code and message to any listeners
        /// </summary>
        public void InvokeStatusUpdate(int status, string message)
        {
            // Any exception a listener throws is swallowed here, so reporting status never fails
            // the caller, but handlers after the throwing one are not run.
            try
            {
                if (CALVEFENStatusChanged != null)
                {
                    // Sender is always null, so listeners cannot use it to tell which instance
                    // reported.
                    CALVEFENStatusChanged(null, new StatusUpdateEventArgs(status, message));
                }
            }
            catch
            {
                ;
            }
        }

        #endregion
    }

    #endregion

    #region Class StatusUpdateEventArgs "Some Status has changed to print to the user"
    public class StatusUpdateEventArgs : System.EventArgs
    {
        public int status;
        public string statusText;

        public StatusUpdateEventArgs(int status, string statusText)
        {
            this.status = status;
            this.statusText = statusText;
        }
    }

    #endregion
}
