/*
 * Maps values of a comparable type to colors by blending linearly between ordered color stops.
 * Keys and Colors are parallel arrays of equal length. The constructors and ReScaleKeys set the
 * keys either explicitly or evenly spaced between a minimum and maximum through GetValueArray.
 * GetColor finds the pair of keys around a value and blends their RGB channels. Arithmetic on T
 * goes through dynamic, so T must support subtraction, addition and division at run time.
 */
using System;
using System.Drawing;

namespace GARMETIX.Spectrum.UI
{
    public class ColorMapExpandable<T> where T : IComparable<T>
    {

        /// <summary>
        /// Alpha given to every blended color; exact key matches and clamped lookups return the
        /// stored color with its own alpha.
        /// </summary>
        private readonly int Transparency = 255;
        public ColorMapExpandable(Color[] colors, T minValue, T maxValue)
        {
            if (colors.Length <= 1) {
                throw new ArgumentNullException();
            }
            if (minValue.CompareTo(maxValue) >= 0)
            {
                throw new ArgumentException();
            }
            // Example: three colors from 0.0 to 10.0 give keys 0, 5 and 10.
            Keys = GetValueArray(minValue, maxValue, colors.Length);
            Colors = colors;

        }

        public ColorMapExpandable(Color[] colors, T[] keys)
        {
            if (colors.Length != keys.Length || colors.Length <= 1 )
            {
                throw new ArgumentNullException();
            }
            Keys = keys;
            Colors = colors;
        }

        /// <summary>
        /// Gives each key's fraction of the span from the first to the last key, with the ends
        /// fixed at 0 and 1; keys 0, 5 and 10 give 0, 0.5 and 1.
        /// </summary>
        public float[] GetKeyPositions()
        {
            var result = new float[Colors.Length];
            dynamic minValue = Keys[0];
            dynamic maxValue = Keys[Colors.Length-1];
            dynamic range =  (maxValue - minValue);
            result[0] = 0;
            result[Colors.Length - 1] = 1;
            for (var i = 1; i<Colors.Length-1; i++)
            {
                result[i] = (float)((dynamic)Keys[i] - minValue) / (float)(range);
            }
            return result;
        }

        public Color[] Colors { get; private set; }
        public T[] Keys { get; private set; }
        public Color GetColor(T Key)
        {
            var lastKey = Keys[0];
            var lastColor = Colors[0];
            // The scan relies on ascending keys, so the first key greater than Key is the upper
            // end of its segment.
            for (var i = 0; i < Keys.Length; i++)
            {
                if (Keys[i].CompareTo(Key) == 0)
                { 
                    return Colors[i];
                }
                else if (Keys[i].CompareTo(Key) > 0)
                {
                    if (i == 0)
                    {
                        // A Key below the first key clamps to the first color.
                        return lastColor;
                    }
                    // Example: Key 7.5 between keys 5 and 10 gives percent 0.5.
                    double percent = 1d * ((dynamic)Key - lastKey) / ((dynamic)Keys[i] - lastKey);
                    var startColor = lastColor;
                    var endColor = Colors[i];
                    return Color.FromArgb(Transparency, interpolate(startColor.R,endColor.R,percent), interpolate(startColor.G, endColor.G, percent), interpolate(startColor.B, endColor.B, percent));
                }
                lastKey = Keys[i];
                lastColor = Colors[i];
            }
            // A Key above the last key clamps to the last color.
            return lastColor;
        }

        public void ReScaleKeys(T[] keys)
        {
            if (keys.Length != Colors.Length)
            {
                throw new ArgumentException();
            }
            Keys = keys;
        }

        public void ReScaleKeys(T minValue, T maxValue)
        {
            Keys = GetValueArray(minValue, maxValue, Colors.Length);
        }
        private T[] GetValueArray(T minValue, T maxValue, int elements)
        {
            var array = new T[elements];
            array[0] = minValue;
            array[elements - 1] = maxValue;
            for (var i = 1; i < elements - 1; i++)
            {
                // Each step adds the same amount, (max - min) / (elements - 1), to the previous
                // value.
                array[i] = (T)((dynamic)array[i - 1] + ((dynamic)maxValue - minValue) / (elements - 1));
            }
            return array;
        }

        byte interpolate(byte a, byte b, double p)
        {
            // A p of 0 gives a and a p of 1 gives b; the cast drops any fraction.
            return ((byte)((a * (1.0d - p)) + (b * p)));
                    
        }

    }
}
