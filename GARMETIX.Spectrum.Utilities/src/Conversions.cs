using System;

namespace GARMETIX.Spectrum.Utilities
{
    /// <summary>
    /// String-keyed unit converters. Keys are compared exactly and case-sensitively, and an
    /// unrecognized key falls through to a default: multiplier 1 or result 0.
    /// </summary>
    public class Conversions
    {

        public static byte[] ImageToByte(System.Drawing.Image img)
        {
            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
            // ImageConverter returns the image encoded as a byte array.
            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }

        /// <summary>
        /// dBµVm and µVm have no mapping in StringFromEnum, so converting with them yields 0.
        /// </summary>
        public enum PowerUnits { dBm, dBuV, uV, dBW, Watts, KW, dBµVm, µVm, µW, mW, dBmV, dBV, Volts }
        public enum AntennaGainUnits { dBi, dBd }

        /// <summary>
        /// Every entry here is a key that ConvertToMeters and ConvertFromMeters recognize.
        /// </summary>
        public static string[] DistanceUnits = new string[] { "feet", "mile", "nm", "meter", "km" };

        /// <summary>
        /// Facilitates easier speed conversions to and from MPH
        /// </summary>
        public static class SpeedConversion
        {

            /// <summary>
            /// Converts a given speed into mPH
            /// </summary>
            /// <param name="speedUnits">Knots, MPH, KPH</param>
            /// <param name="speed"></param>
            /// <returns></returns>
            public static double ConvertToMph(string speedUnits, double speed)
            {
                double multiplier = 1;

                // Only the lowercase keys "knots", "kph" and "mph" match. Any other text is
                // treated as mph.
                if (speedUnits == "knots")
                    multiplier = SpeedConversionConstants.KnotsToMph;
                if (speedUnits == "kph")
                    multiplier = SpeedConversionConstants.KphToMph;
                if (speedUnits == "mph")
                    multiplier = 1;

                // For example, 10 knots × 1.15077945 gives 11.51 mph.
                return speed * multiplier;
            }

            /// <summary>
            /// Converts from MPH into a given speed unit
            /// </summary>
            /// <param name="speedUnits">Knots, MPH, KPH</param>            
            /// <param name="speed_mph"></param>
            /// <returns></returns>
            public static double ConvertMphTo(string speedUnits, double speed_mph)
            {
                double multiplier = 1;

                if (speedUnits == "knots")
                    multiplier = SpeedConversionConstants.KnotsToMph;
                if (speedUnits == "kph")
                    multiplier = SpeedConversionConstants.KphToMph;
                if (speedUnits == "mph")
                    multiplier = 1;

                // Divides by the same to-mph factor. For example, 62.14 mph gives 54.0 knots.
                return speed_mph / multiplier;
            }

            /// <summary>
            /// Converts a speed from one speed unit to another speed unit
            /// </summary>
            /// <param name="speedInUnits"></param>            
            /// <param name="speedIn"></param>
            /// <param name="speedOutUnits"></param>
            /// <returns></returns>
            public static double ConvertSpeed(string speedInUnits, double speedIn, string speedOutUnits)
            {                
                //Convert to MPH, then to the output unit
                return ConvertMphTo(speedOutUnits, ConvertToMph(speedInUnits, speedIn));
            }

        }

        /// <summary>
        /// Allows distance conversions between distance units
        /// </summary>
        public static class ConvertDistance 
        {
            /// <summary>
            /// Converts a given distance into meters for processing (all private conversion functions use meters as the base unit)
            /// </summary>
            /// <param name="FromUnit">String representing distance unit</param>
            /// <param name="distance">Distance to covert</param>
            /// <returns>Returns the distance in meters</returns>
            public static double ConvertToMeters(string FromUnit, double distance)
            {
                //Our multiplier, by default should be 1                
                double Multiplier = 1;
                
                // Unknown or differently cased units keep a multiplier of 1, so the value is taken
                // as meters.
                if (FromUnit == "mm")
                    Multiplier = DistanceConversionConstants.MmToMeters;
                if (FromUnit == "cm")
                    Multiplier = DistanceConversionConstants.CmToMeters;
                if (FromUnit == "feet")
                    Multiplier = DistanceConversionConstants.FeetToMeters;
                if (FromUnit == "inch")
                    Multiplier = DistanceConversionConstants.InchToMeters;
                if (FromUnit == "yard")
                    Multiplier = DistanceConversionConstants.YardToMeters;
                if (FromUnit == "meter")
                    Multiplier = 1;
                if (FromUnit == "mile")
                    Multiplier = DistanceConversionConstants.MilesToMeters;
                if (FromUnit == "km")
                    Multiplier = DistanceConversionConstants.KmToMeters;
                if (FromUnit == "nm")
                    Multiplier = DistanceConversionConstants.NauticalMilestoMeters;

                // For example, 2 km gives 2000 m.
                return (distance * Multiplier);
            }

            /// <summary>
            /// Converts a given distance from meters to another distance unit
            /// </summary>
            /// <param name="ToUnit">String representing the unit to convert the distance to</param>
            /// <param name="distance">The distance value to convert</param>
            /// <returns>Returns a converted distance value</returns>
            public static double ConvertFromMeters(string ToUnit, double distance)
            {
                //Our multiplier, by default should be 1                            
                double Multiplier = 1;

                // Uses the same to-meters factors as ConvertToMeters, but divides by them.
                if (ToUnit == "mm")
                    Multiplier = DistanceConversionConstants.MmToMeters;
                if (ToUnit == "cm")
                    Multiplier = DistanceConversionConstants.CmToMeters;
                if (ToUnit == "feet")
                    Multiplier = DistanceConversionConstants.FeetToMeters;
                if (ToUnit == "meter")
                    Multiplier = 1;
                if (ToUnit == "inch")
                    Multiplier = DistanceConversionConstants.InchToMeters;
                if (ToUnit == "yard")
                    Multiplier = DistanceConversionConstants.YardToMeters;
                if (ToUnit == "mile")
                    Multiplier = DistanceConversionConstants.MilesToMeters;
                if (ToUnit == "km")
                    Multiplier = DistanceConversionConstants.KmToMeters;
                if (ToUnit == "nm")
                    Multiplier = DistanceConversionConstants.NauticalMilestoMeters;

                // For example, 1609.347 m with "mile" gives 1.
                return distance / Multiplier;
            }

            /// <summary>
            /// Converts a distance value from one unit to another unit
            /// </summary>
            /// <param name="distanceInUnits"></param>            
            /// <param name="distanceIn"></param>
            /// <param name="distanceOutUnits"></param>
            /// <returns></returns>
            public static double ConvertDistanceTo(string distanceInUnits, double distanceIn, string distanceOutUnits)
            {
                //Convert to Meters                
                double distanceMeters = ConvertToMeters(distanceInUnits, distanceIn);

                //Return converted distance
                return ConvertFromMeters(distanceOutUnits, distanceMeters);
            }

        }

        /// <summary>
        /// Factors from each unit to meters. Both conversion directions use them, multiplying one
        /// way and dividing the other.
        /// </summary>
        public class DistanceConversionConstants
        {
            public const double MmToMeters = 0.001;
            public const double CmToMeters = 0.01;
            /// <summary>
            /// US survey foot, equal to 1200/3937 m, not the international 0.3048 m.
            /// </summary>
            public const double FeetToMeters =  0.3048006096012192;
            public const double YardToMeters = 0.9144;
            public const double InchToMeters = 0.0254;
            public const double KmToMeters = 1000.0;
            /// <summary>
            /// US survey mile, equal to 5280 survey feet.
            /// </summary>
            public const double MilesToMeters = 1609.347218694437;
            public const double NauticalMilestoMeters = 1852.0;
        }
                
        /// <summary>
        /// Provides constants that assist in speed conversions
        /// </summary>
        public class SpeedConversionConstants 
        {
            /// <summary>
            /// Equal to 1852 m / 1609.344 m. KphToMph is 1000 m / 1609.344 m.
            /// </summary>
            public const double KnotsToMph = 1.15077945;
            public const double KphToMph = 0.6213711920;
        }

        /// <summary>
        /// Converts Power Units From dBm, dBW, KW, Watts, μW, mW, dBuV, μVm, dBμVm, dBμV/m, dBμA/m, dBmV, μV, dBV, Volts
        /// </summary>
        public static class ConvertPower
        {
            public static double CableImpedance = 50.0;
            public static double FreeSpaceImpedance = 377.0;

            /// <summary>
            /// Converts from a power unit to dBm
            /// </summary>
            /// <param name="FromUnit">String enumeration representing power unit (dBm, dBW, KW, Watts, μW, mW, dBuV, μVm, dBμVm, dBμV/m, dBμA/m, dBmV, μV, dBV, Volts)</param>
            /// <param name="power">Value in power unit to be converted</param>
            /// <returns></returns>
            public static double ToDecibelMeters(string FromUnit, double power)
            {
                // Defaults to 50 ohms and 125 MHz. The frequency only affects the per-meter units.
                return ToDecibelMeters(FromUnit, power, 50, 125.0);
            }

            public static double ToDecibelMeters(PowerUnits FromUnit, double power)
            {                
                // An enum value that StringFromEnum does not map becomes "", so this returns 0.
                return ToDecibelMeters(StringFromEnum(FromUnit), power, 50, 125.0);
            }

            /// <summary>
            /// Converts from a power unit to dBm
            /// </summary>
            /// <param name="FromUnit">String enumeration representing power unit (dBm, dBW, KW, Watts, μW, mW, dBuV, μVm, dBμVm, dBμV/m, dBμA/m, dBmV, μV, dBV, Volts)</param>
            /// <param name="power">Value in power unit to be converted</param>
            /// <param name="Imp">Impedance (probably not needed) default is 50</param>
            /// <param name="Freq">Frequency in MHz (defautl is 125)</param>
            /// <returns></returns>
            public static double ToDecibelMeters(string FromUnit, double power, int Imp, double Freq)
            {
                // An unrecognized FromUnit returns 0, which looks like a valid 0 dBm (1 mW).
                double result = 0.0;

                if (FromUnit == "KW")
                    result = 10.0 * Math.Log10((power) / (1e-6));

                // 1 W gives 30 dBm. Zero power gives -Infinity, and negative power gives NaN.
                if (FromUnit == "Watts")
                    result = 10.0 * Math.Log10((power) / (1e-3));

                if (FromUnit == "mW")
                    result = 10.0 * Math.Log10((power) / (1e0));

                if (FromUnit == "μW")
                    result = 10.0 * Math.Log10((power) / (1e3));

                if (FromUnit == "dBm")
                    result = power;

                if (FromUnit == "dBW")
                    result = power + 30.0;

                // At 50 ohms, 90 + 20·log10(√50) ≈ 106.99, so 107 dBµV ≈ 0 dBm.
                if (FromUnit == "dBμV")
                    result = power - 90.0 - (20.0 * Math.Log10(Math.Pow(Imp, 0.5)));

                // At 50 ohms this subtracts about 46.99 dB.
                if (FromUnit == "dBmV")
                    result = power - 30.0 - (20.0 * Math.Log10(Math.Pow(Imp, 0.5)));

                if (FromUnit == "dBμV/m")
                    result = power - ((20.0 * Math.Log10(Freq)) + (20.0 * Math.Log10(Math.Sqrt(Imp)))) - 60.2;

                // At 50 ohms this adds about 13.01 dB, so 0 dBV ≈ 13 dBm.
                if (FromUnit == "dBV")
                    result = (power - (20.0 * Math.Log10(Math.Pow(Imp, 0.5)))) + 30.0;

                // P = V²/Z. For example, 1e6 µV (1 V) across 50 ohms is 20 mW, which gives 13.01
                // dBm.
                if (FromUnit == "μV")
                    result = 10.0 * Math.Log10( (Math.Pow(power / 1e6, 2) / Imp) / 1e-3);

                if (FromUnit == "μV/m")
                    result = (20 * Math.Log10(power)) + 0 - (20 * Math.Log10(Freq)) - 2.26 - 75.0;

                // Uses the literal 50 rather than Imp, so the Imp argument does not affect this
                // branch.
                if (FromUnit == "Volts")
                    result = 10.0 * Math.Log10( Math.Pow(power, 2) / 50 / 1e-3);
                

                return result;
            }

            /// <summary>
            /// Converts a dBm value to a value in watts, µW, mW, or KW based on the string provided
            /// </summary>
            /// <param name="ToUnit">Power Units to convert to dBm from</param>
            /// <param name="power_dBm"></param>
            /// <returns></returns>
            public static double FromdBmTo(string ToUnit, double power_dBm)
            {
                // Impedance defaults to 50 ohms.
                return FromdBmTo(ToUnit, power_dBm, 50);
            }

            /// <summary>
            /// Converts a dBm value to a value in watts, µW, mW, or KW based on the string provided
            /// </summary>
            /// <param name="ToUnit">Power Units to convert to dBm from</param>
            /// <param name="power_dBm"></param>
            /// <returns></returns>
            public static double FromdBmTo(PowerUnits ToUnit, double power_dBm)
            {
                return FromdBmTo(StringFromEnum(ToUnit), power_dBm, 50);
            }

            public static double FromdBmTo(string ToUnit, double power_dBm, int Imp)
            {
                // An unrecognized ToUnit returns 0.
                double result = 0.0;

                if (ToUnit == "KW")
                    result = (1e-6) * Math.Pow(10.0, (power_dBm / 10.0));

                // 30 dBm gives 1 W.
                if (ToUnit == "Watts")
                    result = (1e-3) * Math.Pow(10.0, (power_dBm / 10.0));

                if (ToUnit == "mW")
                    result = 1.0 * Math.Pow(10.0, (power_dBm / 10.0));

                if (ToUnit == "μW")
                    result = (1e3) * Math.Pow(10.0, (power_dBm / 10.0));

                if (ToUnit == "dBm")
                    result = power_dBm;

                if (ToUnit == "dBW")
                    result = power_dBm - 30.0;

                // The inverse of the dBμV branch in ToDecibelMeters: at 50 ohms, 0 dBm gives about
                // 107 dBμV.
                if (ToUnit == "dBμV")
                    result = power_dBm + (20.0 * Math.Log10(Math.Pow(Imp, 0.5))) + 90.0;

                if (ToUnit == "dBmV")
                    result = power_dBm + (20.0 * Math.Log10(Math.Pow(Imp, 0.5))) + 30.0;

                // At 50 ohms, 0 dBm gives about -13.01 dBV.
                if (ToUnit == "dBV")
                    result = power_dBm + (20.0 * Math.Log10(Math.Pow(Imp, 0.5))) - 30.0;

                if (ToUnit == "μV")
                    result = 1000 * Math.Sqrt((Imp/1e-3)*Math.Pow(10.0, (power_dBm / 10.0)));

                if (ToUnit == "Volts")
                    result = Math.Sqrt((Imp*1e-3)*Math.Pow(10.0, (power_dBm / 10.0)));

                return result;
            }

            /// <summary>
            /// Converts from Decibels to another format, valid formats include Volts and dB
            /// </summary>
            /// <param name="ToUnit"></param>
            /// <param name="power_dB"></param>
            /// <returns></returns>
            public static double FromDecibelsTo(string ToUnit, double power_dB)
            {
                double result = 0.0;

                if (ToUnit == "dB")
                    result = power_dB;

                // Equal to 10^(dB/20). For example, 20 dB gives 10.
                if (ToUnit == "V")
                    result = Math.Pow(Math.Pow(10.0, power_dB / 10.0), 0.5);

                return result;
            }

            /// <summary>
            /// Converts from another format such as Volts and dB to Decibels
            /// </summary>
            /// <param name="FromUnit"></param>            
            /// <param name="power"></param>
            /// <returns></returns>
            public static double ToDecibelsFrom(string FromUnit, double power)
            {
                double result = 0.0;

                if (FromUnit == "dB")
                    result = power;

                // Squaring discards the sign, so -10 and 10 both give 20 dB. A value of 0 gives
                // -Infinity.
                if (FromUnit == "V")
                    result = 10.0 * Math.Log10(Math.Pow(power, 2.0));

                return result;
            }

            /// <summary>
            /// The strings must match the keys in ToDecibelMeters and FromdBmTo character for
            /// character. A micro sign and a Greek mu are different keys.
            /// </summary>
            public static string StringFromEnum(PowerUnits Unit)
            {
                string Result = "";

                if (Unit == PowerUnits.KW)
                    Result = "KW";
                if (Unit == PowerUnits.Watts)
                    Result = "Watts";
                if (Unit == PowerUnits.mW)
                    Result = "mW";
                if (Unit == PowerUnits.µW)
                    Result = "μW";
                if (Unit == PowerUnits.dBm)
                    Result = "dBm";
                if (Unit == PowerUnits.dBW)
                    Result = "dBW";
                if (Unit == PowerUnits.dBuV)
                    Result = "dBμV";
                if (Unit == PowerUnits.dBmV)
                    Result = "dBmV";
                if (Unit == PowerUnits.dBV)
                    Result = "dBV";
                if (Unit == PowerUnits.uV)
                    Result = "μV";
                if (Unit == PowerUnits.Volts)
                    Result = "Volts";

                return Result;
            }

            public static double[] FromdBmArrayTo(PowerUnits ToUnit, double[] InputArray)
            {
                // The output has the same length and order as the input. A null InputArray throws.
                double[] ReturnArray = new double[InputArray.Length];

                for (int i = 0; i < InputArray.Length; i++)
                {
                    ReturnArray[i] = FromdBmTo(ToUnit, InputArray[i]);
                }

                return ReturnArray;
            }

        }

        public static class ConvertFieldStrength
        {
            /// <summary>
            /// Takes a dBµV/m as input value and convert between dBm/m, dBµV/m, V/m, μV/m, dBA/m, A/m and μA/m
            /// </summary>
            /// <param name="ToUnit"></param>            
            /// <param name="power_dBuVm"></param>
            /// <returns></returns>
            public static double FromdBuV_mTo(string ToUnit, double power_dBuVm)
            {
                double result = 0.0;

                // A/m units share the V/m branches, then take the free-space impedance out below.
                if (ToUnit == "dBµV/m" || ToUnit == "dBµA/m")
                    result = power_dBuVm;

                // 10·log10(50) + 90 ≈ 106.99 dB is subtracted.
                if (ToUnit == "dBm/m")
                    result = power_dBuVm - 10.0 * Math.Log10(50) - 90.0;

                if (ToUnit == "dBA/m")
                    result = power_dBuVm - 120.0;

                if (ToUnit == "µV/m" || ToUnit == "µA/m")
                    result = Math.Pow(10.0, power_dBuVm / 20.0);

                // For example, 120 dBµV/m gives 1 V/m.
                if (ToUnit == "V/m" || ToUnit == "A/m")
                    result = (1e-6) * Math.Pow(10.0, power_dBuVm / 20.0);

                // H = E / 120π: 1 V/m gives 2.65 mA/m, 51.53 dB less.
                if (ToUnit == "µA/m" || ToUnit == "A/m")
                    result /= 120.0 * Math.PI;
                if (ToUnit == "dBµA/m" || ToUnit == "dBA/m")
                    result -= 20.0 * Math.Log10(120.0 * Math.PI);

                return result;
            }

            public static double FromdV_mTo(string ToUnit, double power_V_m)
            {                
                // For example, 1 V/m gives 120 dBµV/m. A value of 0 gives -Infinity.
                double power_dBuVm = 20.0 * Math.Log10(power_V_m / 1e-6);                

                return FromdBuV_mTo(ToUnit, power_dBuVm);                
            }


        }

        public static class ConvertPowerDensity
        {
            public static double From_mWcm2(string ToUnit, double PowerDensity)
            {
                double result = 0.0;

                // PowerDensity is in mW/cm². An unrecognized ToUnit returns 0.
                if (ToUnit == "mW/cm^2")
                    result = PowerDensity;

                if (ToUnit == "W/cm^2")
                    result = PowerDensity/1000.0;

                // Reduces to 10·log10(PowerDensity), so 1 mW/cm² gives 0 dBm/cm².
                if (ToUnit == "dBm/cm^2")
                    result = 10.0 * Math.Log10(10.0 * PowerDensity) - 10.0;

                if (ToUnit == "mW/m^2")
                    result = PowerDensity * 10000.0;

                // 1 mW/cm² equals 10 W/m², or 10000 mW/m².
                if (ToUnit == "W/m^2")
                    result = 10.0 * PowerDensity;

                // Reduces to 10·log10(PowerDensity) + 40.
                if (ToUnit == "dBm/m^2")
                    result = 10.0 * Math.Log10(10.0 * PowerDensity) + 30.0;

                return result;

            }

            /// <summary>
            /// dBmcm2 are not standard units and will be converted to mW/cm^s for calculation
            /// </summary>
            /// <param name="ToUnit"></param>
            /// <param name="PowerDensity"></param>
            /// <returns>dBmcm2 (only accepted input)</returns>
            public static double From_dBmcm2(string ToUnit, double PowerDensity)
            {
                //dBm/cm^2 are not standard units, we have to convert them to mW/cm^2 first, and then we can do our calculation                
                double result = Math.Pow(10.0, (PowerDensity + 10.0) / 10.0) / 10.0;

                // The step above reduces to 10^(x/10) mW/cm², so 0 dBm/cm² gives 1.
                return From_mWcm2(ToUnit, result);
            }

            /// <summary>
            /// W/m^2 are not standard units and will be converted to mW/cm^s for calculation
            /// </summary>
            /// <param name="ToUnit"></param>
            /// <param name="PowerDensity"></param>
            /// <returns></returns>
            public static double From_Wm2(string ToUnit, double PowerDensity)
            {
                // For example, 10 W/m² gives 1 mW/cm².
                double result = PowerDensity / 10.0; //mW/cm^2 value

                return From_mWcm2(ToUnit, result);

            }

        }

        public static class ConvertGain
        {
            public static double TodBi(string gain_unit, double gain)
            {
                double result = 0;

                if (gain_unit == "dBi")
                    result = gain;

                // Adds the 2.15 dB gain of a half-wave dipole over isotropic. An unrecognized unit
                // returns 0.
                if (gain_unit == "dBd")
                    result = gain + 2.15;

                return result;
            }
        }


        public static class ConvertAngle
        {
            public static double DegreestoRadians(double degrees)
            {
                // π/180.
                return 0.017453292519943295 * degrees;
            }

            public static double RadianstoDegrees(double radians)
            {
                // 180/π.
                return 57.29577951308232 * radians;
            }

        }

    }

}
