// Stand-in for the parameter manager: how a raw integer value is written as text.
using System;
using System.Globalization;

namespace ParametersManager.Valorizations.Representation
{
    /// <summary>
    /// Writes a raw integer as a scaled decimal number (raw * scale) or as hexadecimal, and reads it back.
    /// </summary>
    public sealed class NumberFormat
    {
        private readonly double scale;
        private readonly int decimals;
        private readonly int hexDigits;

        private NumberFormat(double scale, int decimals, int hexDigits)
        {
            this.scale = scale;
            this.decimals = decimals;
            this.hexDigits = hexDigits;
        }

        /// <summary>
        /// raw * scale with the given number of decimals.
        /// </summary>
        public static NumberFormat Scaled(double scale, int decimals)
        {
            return new NumberFormat(scale, decimals, 0);
        }

        /// <summary>
        /// "0x" and the given number of hexadecimal digits.
        /// </summary>
        public static NumberFormat Hex(int digits)
        {
            return new NumberFormat(1, 0, digits);
        }

        /// <summary>
        /// The physical value of a raw value.
        /// </summary>
        public double ToPhysical(long raw)
        {
            return raw * scale;
        }

        /// <summary>
        /// The raw value nearest to a physical value.
        /// </summary>
        public long ToRaw(double physical)
        {
            return (long)Math.Round(physical / scale);
        }

        public string Format(long raw)
        {
            if (hexDigits > 0)
            {
                return "0x" + raw.ToString("X" + hexDigits, CultureInfo.InvariantCulture);
            }
            return ToPhysical(raw).ToString("F" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a number written by Format (a decimal comma is accepted; a hex format also reads plain integers).
        /// </summary>
        public bool TryParse(string text, out long raw)
        {
            raw = 0;
            if (text == null)
            {
                return false;
            }
            text = text.Trim();
            if (hexDigits > 0)
            {
                if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                    return long.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out raw);
                }
                return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out raw);
            }
            double value;
            if (!double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            double rawValue = Math.Round(value / scale);
            if (double.IsNaN(rawValue) || rawValue < long.MinValue || rawValue > long.MaxValue)
            {
                return false;
            }
            raw = (long)rawValue;
            return true;
        }
    }
}
