// Stand-in for the ScopeGUI library (controllers): the spectrum the FFT display of the trace widget shows,
// computed with a radix-2 FFT from the FFT settings (starting point, number of points, display mode).
using System;
using System.Collections.Generic;

namespace ScopeGUI.Controller
{
    /// <summary>
    /// Computes the single-sided spectrum of a trace.
    /// </summary>
    internal static class Spectrum
    {
        /// <summary>
        /// The spectrum of the samples of data (x in s, ordered by x) from settings.StartingPoint, NumberOfPoints of them
        /// (zero-padded when fewer are left): frequency in Hz to magnitude (Amplitude) or squared magnitude (Power).
        /// Empty when fewer than two samples are left.
        /// </summary>
        public static Dictionary<double, double> Compute(Dictionary<double, double> data, FftSettings settings)
        {
            Dictionary<double, double> spectrum = new Dictionary<double, double>();
            List<double> xs = new List<double>(data.Keys);
            xs.Sort();
            int start = Math.Max(0, settings.StartingPoint);
            int n = PowerOfTwo(settings.NumberOfPoints);
            int count = Math.Min(n, xs.Count - start);
            if (count < 2)
            {
                return spectrum;
            }

            double spacing = (xs[start + count - 1] - xs[start]) / (count - 1);
            if (spacing <= 0)
            {
                return spectrum;
            }

            double[] re = new double[n];
            double[] im = new double[n];
            for (int i = 0; i < count; i++)
            {
                re[i] = data[xs[start + i]];
            }
            Transform(re, im);

            for (int k = 0; k <= n / 2; k++)
            {
                double magnitude = Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / n;
                if (k > 0 && k < n / 2)
                {
                    magnitude *= 2;
                }
                double value = settings.FftDisplayMode == FftDisplayMode.Power ? magnitude * magnitude : magnitude;
                spectrum[k / (n * spacing)] = value;
            }
            return spectrum;
        }

        /// <summary>
        /// The largest power of two not above the count (at least 2).
        /// </summary>
        private static int PowerOfTwo(int count)
        {
            int n = 2;
            while (n * 2 <= count)
            {
                n *= 2;
            }
            return n;
        }

        /// <summary>
        /// In-place iterative radix-2 FFT; the length is a power of two.
        /// </summary>
        private static void Transform(double[] re, double[] im)
        {
            int n = re.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1)
                {
                    j ^= bit;
                }
                j ^= bit;
                if (i < j)
                {
                    Swap(re, i, j);
                    Swap(im, i, j);
                }
            }

            for (int length = 2; length <= n; length <<= 1)
            {
                double angle = -2 * Math.PI / length;
                for (int i = 0; i < n; i += length)
                {
                    for (int k = 0; k < length / 2; k++)
                    {
                        double wr = Math.Cos(angle * k);
                        double wi = Math.Sin(angle * k);
                        int a = i + k;
                        int b = a + length / 2;
                        double tr = re[b] * wr - im[b] * wi;
                        double ti = re[b] * wi + im[b] * wr;
                        re[b] = re[a] - tr;
                        im[b] = im[a] - ti;
                        re[a] += tr;
                        im[a] += ti;
                    }
                }
            }
        }

        private static void Swap(double[] values, int i, int j)
        {
            double value = values[i];
            values[i] = values[j];
            values[j] = value;
        }
    }
}
