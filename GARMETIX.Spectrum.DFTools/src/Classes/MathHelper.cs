namespace GARMETIX.Spectrum.DFTools.Classes
{
    public static class MathHelper
    {
        /// <summary>
        /// Maps x linearly from the range x0..x1 onto y0..y1. Either range may run downwards, so
        /// (93, 123, 63, 0, 100) gives 50, and x outside x0..x1 lands outside y0..y1.
        /// </summary>
        public static double Interpolate(double x, double x0, double x1, double y0, double y1)
        {
            return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }
    }
}
