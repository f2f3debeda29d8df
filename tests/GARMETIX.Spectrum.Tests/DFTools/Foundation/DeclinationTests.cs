using GARMETIX.Spectrum.DFTools.DeclinationToolbox;
using Xunit;

namespace GARMETIX.Spectrum.Tests.DFTools.Foundation
{
    public class DeclinationTests
    {
        /// <summary>
        /// The DF drivers add this to magnetic bearings; east is positive. Reference values from an
        /// independent World Magnetic Model 2025 implementation, at sea level on 1 January 2026.
        /// </summary>
        [Fact]
        public void DeclinationFollowsTheWorldMagneticModel()
        {
            var model = new DeclinationModel();

            Assert.Equal(7.59, model.Declination(40.0, -105.0, 0, 2026.0), 2);
            Assert.Equal(-17.77, model.Declination(60.0, -40.0, 0, 2026.0), 2);
        }
    }
}
