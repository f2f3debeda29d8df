/*
 * Declares a callback for node connection status changes that takes only its event arguments.
 */
namespace GARMETIX.Spectrum.DFTools.Classes
{
    #region delegates

    public delegate void NodeConnectionStatusEventHandler(
        NodeConnectionStatusEventArgs e);

    #endregion
}
