/*
 * Declares a search callback that takes only its event arguments, and a four-step fault scale from
 * None to Critical.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    #region delegates

    public delegate void CALVEFENSearchEventHandler(CALVEFENSearchEventArgs e);

    #endregion

    #region enums

    public enum FaultConditions
    {
        None,
        Minor,
        Major,
        Critical,
    }

    #endregion
}
