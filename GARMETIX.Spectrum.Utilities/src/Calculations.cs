using System;
using System.Linq;
using System.Drawing;

namespace GARMETIX.Spectrum.Utilities
{
    /// <summary>
    /// Static helpers for wavelength and far-field distance; the nested classes hold the radio
    /// calculations, which take decibel values in dBm and field strength in dBµV/m.
    /// </summary>
    public class Calculations
    {

        #region Class variables
        
        /// <summary>
        /// Speed of light in m/s. CalculateWaveLength divides it by a frequency in Hz, so 100e6
        /// gives about 2.998 m.
        /// </summary>
        public static double SpeedOfLight = 299792458;

        #endregion

        /// <summary>
        /// Calculates the wavelength based on the frequency
        /// </summary>
        /// <param name="Frequency"></param>
        /// <returns></returns>
        public static double CalculateWaveLength(double Frequency)
        {
            // A Frequency of 0 gives Infinity rather than an exception, because this is double
            // division.
            return (SpeedOfLight / (Frequency));
        }

        /// <summary>
        /// Calculates the distance in meters of the far field region
        /// </summary>
        /// <param name="Frequency"></param>
        /// <returns></returns>
        public static double CalculateFarFieldDistance(double Frequency)
        {
            // Frequency here is in MHz and is scaled by 1e6 before dividing, unlike
            // CalculateWaveLength. For example, 100 MHz gives 2.998 m.
            double WaveLength = (SpeedOfLight / (Frequency * 1e6));
            double D = (WaveLength / 2.0);
            // With D fixed at half a wavelength, 2D²/λ reduces to λ/2, so 100 MHz gives 1.499 m.
            double ffd = (2 * Math.Pow(D,2)) / WaveLength;
            return ffd;
        }



        /// <summary>
        /// General class for performing calculations on data
        /// </summary>
        public static class General
        {           
            /// <summary>
            /// Calculates a line between the two closest known points
            /// </summary>
            /// <param name="value"></param>
            /// <param name="aPoints"></param>
            /// <returns></returns>
            public static double Interpolate(double value, PointF[] aPoints)
            {
                // Stays 0 when the array is empty or value lies outside every segment, so a result
                // of 0 can also mean "no match".
                double result = 0;

                if (aPoints.Length != 0)
                {
                    // The first pass pairs the first point with itself, so a value exactly equal
                    // to the first X takes the equal-X branch and returns that point's Y.
                    PointF a1 = aPoints[0];

                    // Points must be sorted by ascending X. The scan stops at the first pair whose
                    // X range brackets value.
                    foreach (PointF a2 in aPoints)
                    {
                        if (value <= a2.X && value >= a1.X)
                        {
                            double x1 = a1.X;
                            double x2 = a2.X;
                            double y1 = a1.Y;
                            double y2 = a2.Y;

                            // Two points with the same X would divide by zero, so the average of
                            // their Y values is returned instead.
                            if ((x2 - x1) == 0)
                            {
                                result = (y1 + y2) / 2;
                                break;
                            }

                            // Straight-line interpolation: between (0,0) and (10,20), a value of 5
                            // gives 10.
                            result = y1 + ((value - x1) * (y2 - y1) / (x2 - x1));
                            break;
                        }
                        a1 = a2;
                    }
                }

                return result;
            }

        }//general

        /// <summary>
        /// Class for calculating space loss over a distance
        /// </summary>
        public static class SpaceLoss
        {
            
            /// <summary>
            /// Measured in unit of distance and frequency
            /// </summary>
            /// <param name="Distance"></param>
            /// <param name="DistanceUnit"></param>
            /// <param name="Frequency"></param>
            /// <returns></returns>
            public static double Calculate(double Distance, string DistanceUnit, double Frequency)
            {
                double Result;

                //Convert to meters
                double DistanceInMeters = Conversions.ConvertDistance.ConvertToMeters(DistanceUnit, Distance);

                // Free-space loss in dB, with Frequency in MHz and distance in meters. For 1000 m
                // at 1000 MHz: -27.55 + 60 + 60 = 92.45 dB. A distance of 0 gives -Infinity.
                Result = -27.55 + (20 * Math.Log10(Frequency)) + (20 * Math.Log10(DistanceInMeters));

                return Result;
            }

        }//spaceloss

        /// <summary>
        /// Provides methods for calculating effective radiated power based on specifics of a Jump S-Band Channel
        /// </summary>
        public static class EffectiveRadiatedPower
        {
            /// <summary>
            /// ERP is referenced to a half-wave dipole and EIRP to an isotropic antenna. They
            /// differ by the 2.15 dB subtracted below.
            /// </summary>
            public enum RadiatedPowerTypes { ERP, EIRP};

            /// <summary>
            /// Calculates the effective radiated power of a radar system
            /// </summary>
            /// <param name="ERPType">Type of EIRP or ERP</param>
            /// <param name="UsePeak">Whether to use peak or average power (peak has no consideration for the modulation factor)</param>
            /// <param name="ModulationType">The type of modulation</param>
            /// <param name="Power">The power at the output of the source</param>
            /// <param name="ModulationFactor">The modulation factor if omitted and a modulation factor is needed, it will be based off of the modulation type given</param>
            /// <param name="Gain">The gain of the radar</param>
            /// <param name="Loss">The loss of the radar feed line</param>
            /// <returns></returns>
            public static double Calculate(RadiatedPowerTypes ERPType, bool UsePeak, string ModulationType, double Power, double ModulationFactor, double Gain, double Loss)
            {
                double Result = 0;

                // Switch out Modulation Factor of Peak is set
                if (UsePeak)
                    ModulationFactor = 1;

                // For average AM, the factor is rebuilt from the text after the comma. "AM, 50%"
                // gives index 0.5, so the factor is 1 + 0.25/2 = 1.125.
                if (ModulationType.StartsWith("AM") & (!UsePeak))
                {
                    // Throws if ModulationType has no comma, or if the part after it is not a
                    // number once the spaces and '%' are stripped.
                    double ModulationIndex = Convert.ToDouble(ModulationType.Split(',')[1].TrimStart(' ').TrimEnd('%'))/100;
                    ModulationFactor = 1 + (Math.Pow(ModulationIndex, 2) / 2);

                }

                // Pulsed average power uses a factor of 1. For other non-peak types but AM, the
                // caller's ModulationFactor is kept as passed.
                if (ModulationType.StartsWith("Pulsed") & (!UsePeak))
                {
                     ModulationFactor = 1;
                }

                //Calculate ERP
                if (ERPType == RadiatedPowerTypes.ERP)
                {
                    // Power is in dBm. For example, 50 dBm + 30 dB gain - 3 dB loss gives 77 dBm
                    // EIRP, or 74.85 dBm ERP.
                    Result = (Power) + Gain - Loss - 2.15;                    
                }
                else
                {
                    Result = (Power) + Gain - Loss;	
                }

                // Convert resultant from dBm to watts
                double ResultInPower = Conversions.ConvertPower.FromdBmTo("Watts", Result);

                // The factor scales linear power, so it is applied in watts. A factor of 1.125
                // adds 10·log10(1.125) ≈ 0.51 dB to the dBm result.
                ResultInPower = ResultInPower * ModulationFactor;

                // Convert resultant from watts to dBm
                Result = Conversions.ConvertPower.ToDecibelMeters("Watts",ResultInPower);
                
                return Result;
            }

            /// <summary>
            /// Returns Duty cycle based off of the PW (uses) and PRR (Pulse Repsonse Rate)
            /// </summary>
            /// <param name="PulseWidth"></param>
            /// <param name="PRR"></param>
            /// <returns></returns>
            public static double CalculateDutyCycle(double PulseWidth, double PRR)
            {
                // PulseWidth is in µs and PRR in pulses per second. For example, 1 µs at 1000 pps
                // gives 0.001.
                return ((1e-6) * PulseWidth * PRR);
            }

            /// <summary>
            /// Calculates the 'Fractional exposure time (FET) to provide a 'weighting factor
            /// for the maximum permissible exposure for devices inaccessible to the general
            /// public.  FET is determined from the scanning rate of the antenna and the
            /// expected time between successive illuminations of the pilot. This factor
            /// (FET) is expressed as the ratio of the worst case FET measured along the
            /// aircraft route of flight to the FET for an omnidirectional antenna.  For
            /// scanning antennas, the cumulative exposure is considered to consist of a
            /// series of intervals separated by the recurrence time for the successive
            /// illuminations.  Within any 60 second interval, intervals of high exposure
            /// of duration T sub 1 ocurring at a rate F sub R will discontinue the increase
            /// in total exposure of the pilot to high intensity radiation while the circuits
            /// are open. During this 60 second period the accumulated exposure is:
            ///      en - in
            /// (1)      J   f  (t) e(t) dt = T  f  e  = T  f  e
            ///      e1 - i  1                 1 R  rms     1 R  peak
            /// It is thus the ratio of the 'ON' time (t1) during 1 minute to the 60 seconds.  For
            /// antenna scans that allow the radar to continually illuminate the aircraft,
            /// maximum occurs when:
            ///                  T  = 60 seconds
            ///                   1
            /// with FR = 0 there is no reduction in the allowed irradiation and the above
            /// effective power density (intensity) limit is applicable.  The factor
            /// FET = T /60 seconds (e.g. FET with no reduction = 1).
            ///        1
            /// </summary>
            /// <param name="BeamWidth"></param>
            /// <returns></returns>
            public static double CalculateFractionalExposureTime(double BeamWidth)
            {
                // A beam width of 0 is treated as omnidirectional, which gives a factor of 1 (no
                // reduction).
                if (BeamWidth == 0)
                {
                    BeamWidth = 360;
                }

                return BeamWidth / 360;
            }

            /// <summary>
            /// Calculates the amplitude modulation factor
            /// </summary>
            /// <param name="PulseWidth"></param>
            /// <param name="PRR"></param>
            /// <returns></returns>
            public static double CalculateModulationFactor(double PulseWidth, double PRR)
            {
                // Double division, so a PRR of 0 gives Infinity or NaN rather than an exception.
                return PulseWidth / PRR;
            }


        }

        /// <summary>
        /// Calculates the field strength based on the type of field passed in as well as the power density
        /// </summary>
        public static class FieldStrength
        {
            public enum FieldType { Electric, Magnetic };

            /// <summary>
            /// Calculates field strength given a power density and whether it is an E or M Field
            /// </summary>
            /// <param name="PowerDensity"></param>
            /// <param name="FieldType"></param>
            /// <returns></returns>
            public static double Calculate(double PowerDensity, FieldType FieldType)
            {
                double FinalResult = 0;

                //Electric field
                if (FieldType == FieldType.Electric)
                {                    
                    // With PowerDensity in mW/cm², 3770 is 377 ohms times the 10 W/m² in each
                    // mW/cm². For example, 1 mW/cm² gives E ≈ 61.4 V/m.
                    FinalResult = Math.Pow((PowerDensity * 3770),0.5);                    
                }
                else
                {//Magnetic field
                    FinalResult = Math.Pow((PowerDensity * 37.7),0.5);                    
                }
                // The result is returned in dBµV/m, so 61.4 V/m becomes about 155.8 dBµV/m.
                return Conversions.ConvertFieldStrength.FromdV_mTo("dBµV/m", FinalResult);
            }
        }

        /// <summary>
        /// Class that calculates power density based on FCC guidelines (both near field and far field guidelines)
        /// </summary>
        public static class PowerDensity
        {
            
            /// <summary>
            /// Type of field to calculate power density from
            /// </summary>
            public enum FieldType { Electric, Magnetic };
            
            /// <summary>
            /// Calculates the power density given the electric or magnetic field strength and the field type provided
            /// </summary>
            /// <param name="FieldStrength"></param>
            /// <param name="FieldType"></param>
            /// <returns></returns>
            public static double Calculate(double FieldStrength, FieldType FieldType)
            {
                // FieldStrength is in dBµV/m and is converted to linear V/m before it is squared.
                double FinalResult = 0;
                
                //Convert to V/m
                double FieldStrengthInVm = Conversions.ConvertFieldStrength.FromdBuV_mTo("V/m", FieldStrength);
                                
                //Electric field
                if (FieldType == FieldType.Electric)
                {
                    // The inverse of FieldStrength.Calculate: 155.8 dBµV/m gives 61.4 V/m, which
                    // gives about 1 mW/cm².
                    FinalResult = Math.Pow(FieldStrengthInVm,2) / 3770;
                    return FinalResult;
                }
                else
                {//Magnetic field                                        
                    FinalResult = Math.Pow(FieldStrengthInVm, 2) * 37.7;                    
                    return FinalResult;
                }

            }

            public static double Calculate(double FieldStrength, FieldType FieldType, double PulseWidth, double PRR)
            {
                double FinalResult = 0;

                // This uses this class's own 1e-6 scale, matching the one in EffectiveRadiatedPower.
                double DutyCycle = CalculateDutyCycle(PulseWidth, PRR);

                //Convert to V/m
                double FieldStrengthInVm = Conversions.ConvertFieldStrength.FromdBuV_mTo("V/m", FieldStrength);

                //Electric field
                if (FieldType == FieldType.Electric)
                {
                    // The electric result is scaled by duty cycle. 1 mW/cm² at a duty cycle of
                    // 0.001 gives 0.001.
                    FinalResult = Math.Pow(FieldStrengthInVm, 2) / 3770 * DutyCycle;
                    return FinalResult;
                }
                else
                {//Magnetic field                    
                    FinalResult = Math.Pow(FieldStrengthInVm, 2) * 37.7;
                    return FinalResult;
                }

            }

            /// <summary>
            /// Calculates power density based on the beam width, pulse width and PRR
            /// </summary>
            /// <param name="FieldStrength"></param>
            /// <param name="FieldType"></param>
            /// <param name="BeamWidth"></param>
            /// <param name="PulseWidth"></param>
            /// <param name="PRR"></param>
            /// <returns></returns>
            public static double Calculate(double FieldStrength, FieldType FieldType, double BeamWidth, double PulseWidth, double PRR)
            {
                double FinalResult = 0;

                double DutyCycle = CalculateDutyCycle(PulseWidth, PRR);
                // Unlike the EffectiveRadiatedPower version, a beam width of 0 here gives 0, not
                // 1.
                double FractionalExposureTime = CalculateFractionalExposureTime(BeamWidth);

                //Convert to V/m
                double FieldStrengthInVm = Conversions.ConvertFieldStrength.FromdBuV_mTo("V/m", FieldStrength);

                //Electric field
                if (FieldType == FieldType.Electric)
                {
                    // Both weights multiply the electric result. For example, a 36° beam adds a
                    // factor of 0.1.
                    FinalResult = (Math.Pow(FieldStrengthInVm, 2) / 3770 * DutyCycle * FractionalExposureTime);
                }
                else
                {//Magnetic field                    
                    FinalResult = (Math.Pow(FieldStrengthInVm, 2) * 37.7);
                }

                return FinalResult;

            }

            /// <summary>
            /// Calculates the far field limit given a Frequency.
            /// http://dictionary.reference.com/browse/far-field limit
            /// </summary>
            /// <param name="Frequency">Frequency given in Mhz</param>
            /// <returns>Far Field Limit in Feet</returns>
            public static double CalculateFarFieldDistance(double Frequency)
            {
                //http://dictionary.reference.com/browse/far-field limit
                double WaveLength = (SpeedOfLight / (Frequency * 1e6)); //Given in Meters

                // With D set to λ/2, the distance always equals λ/2 whatever the frequency.
                double D = (WaveLength / 2);  //Electrically large dimension of antenna

                double ffd = (2 * Math.Pow(D, 2)) / WaveLength; // Given in Meters

                // Returned in feet: 100 MHz gives 1.499 m, which is about 4.92 ft.
                return Conversions.ConvertDistance.ConvertFromMeters("feet", ffd);

            }

            /// <summary>
            /// Calculates the duty cycle based on the pulse width (in uSec) and pulse response rate (PRR)
            /// </summary>
            /// <param name="PulseWidth"></param>
            /// <param name="PRR">Pulse Response Rate</param>
            /// <returns></returns>
            private static double CalculateDutyCycle(double PulseWidth, double PRR)
            {
                // With PulseWidth in µs, 1 µs at 1000 PRR gives 0.001 here.
                return ((1e-6) * PulseWidth * PRR);
            }

            /// <summary>
            /// Calculates the 'Fractional exposure time (FET) to provide a 'weighting factor
            /// for the maximum permissible exposure for devices inaccessible to the general
            /// public.  FET is determined from the scanning rate of the antenna and the
            /// expected time between successive illuminations of the pilot. This factor
            /// (FET) is expressed as the ratio of the worst case FET measured along the
            /// aircraft route of flight to the FET for an omnidirectional antenna.  For
            /// scanning antennas, the cumulative exposure is considered to consist of a
            /// series of intervals separated by the recurrence time for the successive
            /// illuminations.  Within any 60 second interval, intervals of high exposure
            /// of duration T sub 1 ocurring at a rate F sub R will discontinue the increase
            /// in total exposure of the pilot to high intensity radiation while the circuits
            /// are open. During this 60 second period the accumulated exposure is:
            ///      en - in
            /// (1)      J   f  (t) e(t) dt = T  f  e  = T  f  e
            ///      e1 - i  1                 1 R  rms     1 R  peak
            /// It is thus the ratio of the 'ON' time (t1) during 1 minute to the 60 seconds.  For
            /// antenna scans that allow the radar to continually illuminate the aircraft,
            /// maximum occurs when:
            ///                  T  = 60 seconds
            ///                   1
            /// with FR = 0 there is no reduction in the allowed irradiation and the above
            /// effective power density (intensity) limit is applicable.  The factor
            /// FET = T /60 seconds (e.g. FET with no reduction = 1).
            ///        1
            /// </summary>
            /// <param name="BeamWidth"></param>
            /// <returns></returns>
            private static double CalculateFractionalExposureTime(double BeamWidth)
            {
                // No zero guard, so a beam width of 0 yields a factor of 0.
                return BeamWidth / 360;
            }

        }//PowerDensity

    }//calculations class


}//end of namespace
