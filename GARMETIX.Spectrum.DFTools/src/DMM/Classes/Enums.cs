/*
 * Declares error severities ordered critical, medium, low, four error categories, and a fault
 * scale running from None to Critical.
 */
namespace GARMETIX.Spectrum.DFTools.DMM.Classes
{
    public enum ErrorLevel
    {
        critical,
        medium,
        low,
    }

    public enum ErrorType
    {
        connection,
        sweep,
        display,
        property,
    }

    public enum FaultConditions
    {
        None,
        Minor,
        Major,
        Critical,
    }
}
