using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    /// <summary>
    /// Carries one CALVEFEN search result set to search event handlers.
    /// </summary>
    public class CALVEFENSearchEventArgs
    {
        public CALVEFENDataSet DataSet;
        public CALVEFENSearchEventArgs() { }
        public CALVEFENSearchEventArgs(CALVEFENDataSet DataSet)
        {
            this.DataSet = DataSet;
        }
    }
}
