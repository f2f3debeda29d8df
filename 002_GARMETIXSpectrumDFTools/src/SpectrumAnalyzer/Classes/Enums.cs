namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    /// <summary>
    /// Lower value means more severe. instant, added after low, is 3.
    /// </summary>
    public enum ErrorLevel
    {
        critical,
        medium,
        low,
        instant,
    }

    public enum ErrorType
    {
        connection,
        sweep,
        display,
        property,
    }

    /// <summary>
    /// Off is 0, so a default-initialised field means no math trace.
    /// </summary>
    internal enum MathematicalTraceType
    {
        Off,
        Average,
        Minimum,
        Maximum,
        Normal,
    }
}
