using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    /// <summary>
    /// Row under the compass dial for bearing statistics; "BEARING STATS" shows or hides its row.
    /// </summary>
    internal class DialStatistics : UserControl
    {
    }

    /// <summary>
    /// Row under the compass dial for the unit's debug string; "DEBUG STRING" shows or hides its row.
    /// </summary>
    internal class DialDebugString : UserControl
    {
    }
}
