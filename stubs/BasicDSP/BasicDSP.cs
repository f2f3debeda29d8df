// Stand-in for BasicDSP (not served here): complex waveforms, a Hamming window and an
// unscaled forward FFT, computed by MathNet.Numerics.
using System;
using System.Linq;
using MathNet.Numerics.IntegralTransforms;

namespace BasicDSP
{
    public struct Complex
    {
        public double Re;
        public double Im;

        public Complex(double re, double im)
        {
            Re = re;
            Im = im;
        }

        /// <summary>Magnitude.</summary>
        public double Mag
        {
            get { return Math.Sqrt(Re * Re + Im * Im); }
        }
    }

    /// <summary>Complex samples taken every dt seconds from time t0.</summary>
    public class ComplexWaveform
    {
        public Complex[] _buf = new Complex[16];
        private readonly double t0;
        private readonly double dt;

        public ComplexWaveform(double t0, double dt)
        {
            this.t0 = t0;
            this.dt = dt;
        }

        public int Count { get; private set; }

        public void Add(Complex value)
        {
            if (Count == _buf.Length)
                Array.Resize(ref _buf, _buf.Length * 2);
            _buf[Count++] = value;
        }

        internal ComplexWaveform Map(Func<Complex, int, Complex> f)
        {
            var result = new ComplexWaveform(t0, dt);
            for (int i = 0; i < Count; i++)
                result.Add(f(_buf[i], i));
            return result;
        }
    }

    public static class Window
    {
        public static ComplexWaveform Hamming(ComplexWaveform wave)
        {
            double[] w = MathNet.Numerics.Window.Hamming(wave.Count);
            return wave.Map((c, i) => new Complex(c.Re * w[i], c.Im * w[i]));
        }
    }

    public static class DFT
    {
        /// <summary>Forward transform, X[k] = sum x[n] e^(-2 pi i k n / N), not scaled.</summary>
        public static ComplexWaveform ComplexFFT(ref ComplexWaveform wave)
        {
            Complex[] buf = wave._buf;
            var x = Enumerable.Range(0, wave.Count).Select(i => new System.Numerics.Complex(buf[i].Re, buf[i].Im)).ToArray();
            Fourier.Forward(x, FourierOptions.Matlab);
            return wave.Map((c, i) => new Complex(x[i].Real, x[i].Imaginary));
        }
    }
}
