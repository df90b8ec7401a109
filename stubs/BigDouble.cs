// Stand-in for BreakInfinity's BigDouble, which no registry here serves: a number of mantissa and
// exponent (mantissa x 10^exponent) that goes past 1e308, with the members the game's scripts use.
using System;
using System.Globalization;

namespace BreakInfinity
{
    public struct BigDouble : IFormattable
    {
        // Values from 1e-150 to 1e150 keep exponent 0 and the value as mantissa, so that their arithmetic is
        // a double's; the others get a mantissa from 1 to 10.
        public double mantissa;
        public long exponent;

        /// <summary>
        /// BreakInfinity's BigDouble normalizes every nonzero value to a mantissa from 1 to 10. In
        /// this stub, values below about 1e150 keep exponent 0 and the whole value as mantissa, so
        /// the two fields read differently here than in the library.
        /// </summary>
        public BigDouble(double mantissa, long exponent)
        {
            long digits = 0;
            if (mantissa == 0 || !double.IsFinite(mantissa)) exponent = 0;
            else digits = (long)Math.Floor(Math.Log10(Math.Abs(mantissa)));
            if (Math.Abs(exponent + digits) < 150)
            {
                this.mantissa = mantissa * Math.Pow(10, exponent);
                this.exponent = 0;
            }
            else
            {
                this.mantissa = mantissa / Math.Pow(10, digits);
                this.exponent = exponent + digits;
            }
        }

        public static implicit operator BigDouble(double value) => new BigDouble(value, 0);

        public static explicit operator double(BigDouble value) => value.ToDouble();

        public double ToDouble() => mantissa * Math.Pow(10, exponent);

        public static BigDouble operator +(BigDouble a, BigDouble b)
        {
            if (a.exponent < b.exponent) (a, b) = (b, a);
            return new BigDouble(a.mantissa + b.mantissa * Math.Pow(10, b.exponent - a.exponent), a.exponent);
        }

        public static BigDouble operator -(BigDouble a, BigDouble b) => a + new BigDouble(-b.mantissa, b.exponent);

        public static BigDouble operator *(BigDouble a, BigDouble b) => new BigDouble(a.mantissa * b.mantissa, a.exponent + b.exponent);

        public static BigDouble operator /(BigDouble a, BigDouble b) => new BigDouble(a.mantissa / b.mantissa, a.exponent - b.exponent);

        // The sign of the difference: below 0 when a is smaller.
        static int Compare(BigDouble a, BigDouble b) => (a - b).mantissa.CompareTo(0);

        public static bool operator <(BigDouble a, BigDouble b) => Compare(a, b) < 0;

        public static bool operator >(BigDouble a, BigDouble b) => Compare(a, b) > 0;

        public static bool operator <=(BigDouble a, BigDouble b) => Compare(a, b) <= 0;

        public static bool operator >=(BigDouble a, BigDouble b) => Compare(a, b) >= 0;

        public override bool Equals(object obj) => obj is BigDouble other && mantissa == other.mantissa && exponent == other.exponent;

        public override int GetHashCode() => HashCode.Combine(mantissa, exponent);

        public static BigDouble Floor(BigDouble value) => value.exponent > 0 ? value : Math.Floor(value.ToDouble());

        public static BigDouble Abs(BigDouble value) => new BigDouble(Math.Abs(value.mantissa), value.exponent);

        public static double Log10(BigDouble value) => value.exponent + Math.Log10(value.mantissa);

        public static double Log(BigDouble value, BigDouble @base) => Log10(value) / Log10(@base);

        public static BigDouble Pow(BigDouble value, BigDouble power)
        {
            double p = power.ToDouble(), digits = Log10(value) * p;
            if (value.exponent == 0 && (Math.Abs(digits) < 150 || value.mantissa == 0)) return Math.Pow(value.mantissa, p);
            return new BigDouble(Math.Pow(10, digits - Math.Floor(digits)), (long)Math.Floor(digits));
        }

        public static BigDouble Sqrt(BigDouble value) => value.exponent % 2 == 0
            ? new BigDouble(Math.Sqrt(value.mantissa), value.exponent / 2)
            : new BigDouble(Math.Sqrt(value.mantissa * 10), (value.exponent - 1) / 2);

        public override string ToString() => ToString(null, null);

        public string ToString(string format) => ToString(format, null);

        public string ToString(string format, IFormatProvider provider) =>
            mantissa.ToString(format, CultureInfo.InvariantCulture) + (exponent == 0 ? "" : "e" + exponent);
    }
}
