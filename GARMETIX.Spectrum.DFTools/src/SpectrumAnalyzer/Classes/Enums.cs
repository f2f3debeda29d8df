namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes
{
    /// <summary>
    /// Lower value means more severe. instant, added after low, is 3. none asks the control to
    /// disconnect.
    /// </summary>
    public enum ErrorLevel
    {
        critical,
        medium,
        low,
        instant,
        none,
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
