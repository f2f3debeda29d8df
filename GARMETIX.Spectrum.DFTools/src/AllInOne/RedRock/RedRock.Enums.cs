/*
 * Lists three property names a caller can select: center frequency, span and bandwidth.
 */
namespace GARMETIX.Spectrum.DFTools.AllInOne.RedRock
{
    public enum Properties
    {
        CenterFrequency,
        SpanFrequency,
        Bandwidth,
    }
}
