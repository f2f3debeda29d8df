/*
 * Declares two enumerations, one naming kinds of search and one naming data sources.
 */
namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    #region Enum CALVEFENSearchTypes
    public enum CALVEFENSearchTypes
    {
        /// <summary>
        /// As the first member, Circle has value zero, so it is the default.
        /// </summary>
        Circle,
        CityState
    }
    #endregion

    #region Enum CALVEFENDataBases
    public enum CALVEFENDataBases
    {
        GMF,
        AM,
        FM,
        TV
    }

    #endregion


}
