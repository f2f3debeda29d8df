/*
 * Holds three public fields that the constructor fills: a status code, the parameters describing
 * the finished run, and its result data set.
 */
using System;

namespace GARMETIX.Spectrum.CALVEFENDataSearch.Base
{
    /// <summary>
    /// Carries the result of a run to CALVEFENSearchComplete handlers.
    /// </summary>
    public class CALVEFENSearchCompleteEventArgs : EventArgs
    {
        public int Status;

        public CALVEFENDataSet SearchResults;

        public CALVEFENSearchParameters SearchParameters;

        public CALVEFENSearchCompleteEventArgs(int status, CALVEFENSearchParameters searchParameters, CALVEFENDataSet table)
        {
            Status = status;
            SearchParameters = searchParameters;
            SearchResults = table;
        }
    }
}
