// Replacement for the BreakInfinity big-number library: a mantissa times a power of ten.
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BreakInfinity
{
    /// mantissa * 10^exponent, 1 <= |mantissa| < 10 (or 0). Within double's range the sums are done
    /// in double and the digits carried as decimal text, so 0.25 * 4 == 1 and 127 + 4 == 131 exactly.
    [Serializable]
    public struct BigDouble : IComparable<BigDouble>, IEquatable<BigDouble>
    {
        public double mantissa;
        public long exponent;
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static readonly BigDouble One = new BigDouble(1.0);

        public BigDouble(double _value)
        {
            mantissa = _value;
            exponent = 0;
            if (_value == 0 || !double.IsFinite(_value))
            {
                if (_value == 0) mantissa = 0;
                return;
            }
            // The shortest text of the value gives its decimal digits and exponent.
            string s = Math.Abs(_value).ToString("R", inv);
            int e = s.IndexOf('E');
            if (e >= 0)
            {
                exponent = long.Parse(s.Substring(e + 1), inv);
                s = s.Substring(0, e);
            }
            int dot = s.IndexOf('.');
            if (dot < 0) dot = s.Length;
            else s = s.Remove(dot, 1);
            int z = 0;
            while (s[z] == '0') z++;
            exponent += dot - z - 1;
            mantissa = Math.Sign(_value) * double.Parse(s.Substring(z) + "E-" + (s.Length - z - 1), inv);
        }

        public BigDouble(double _mantissa, long _exponent) : this(_mantissa)
        {
            if (mantissa != 0) exponent += _exponent;
        }

        [IgnoreDataMember] public double Mantissa => mantissa;
        [IgnoreDataMember] public long Exponent => exponent;

        public double ToDouble() => double.IsFinite(mantissa) ? double.Parse(mantissa.ToString("R", inv) + "E" + exponent, inv) : mantissa;
        public int ToInt() => (int)ToDouble();

        static bool Fits(BigDouble a, BigDouble b) => Math.Abs(a.exponent) < 150 && Math.Abs(b.exponent) < 150;

        public static implicit operator BigDouble(int _value) => new BigDouble(_value);
        public static implicit operator BigDouble(double _value) => new BigDouble(_value);

        public static BigDouble operator -(BigDouble a) => new BigDouble(-a.mantissa, a.exponent);
        public static BigDouble operator +(BigDouble a, BigDouble b)
        {
            if (Fits(a, b)) return new BigDouble(a.ToDouble() + b.ToDouble());
            if (a.mantissa == 0) return b;
            if (b.mantissa == 0) return a;
            if (a.exponent < b.exponent) (a, b) = (b, a);
            long d = a.exponent - b.exponent;
            return d > 17 ? a : new BigDouble(a.mantissa + b.mantissa / Math.Pow(10, d), a.exponent);
        }
        public static BigDouble operator -(BigDouble a, BigDouble b) => a + -b;
        public static BigDouble operator *(BigDouble a, BigDouble b) => Fits(a, b)
            ? new BigDouble(a.ToDouble() * b.ToDouble()) : new BigDouble(a.mantissa * b.mantissa, a.exponent + b.exponent);
        public static BigDouble operator /(BigDouble a, BigDouble b) => Fits(a, b)
            ? new BigDouble(a.ToDouble() / b.ToDouble()) : new BigDouble(a.mantissa / b.mantissa, a.exponent - b.exponent);

        public int CompareTo(BigDouble o)
        {
            if (mantissa == 0 || o.mantissa == 0 || Math.Sign(mantissa) != Math.Sign(o.mantissa)) return mantissa.CompareTo(o.mantissa);
            int c = exponent.CompareTo(o.exponent);
            if (mantissa < 0) c = -c;
            return c != 0 ? c : mantissa.CompareTo(o.mantissa);
        }
        public static bool operator ==(BigDouble a, BigDouble b) => a.Equals(b);
        public static bool operator !=(BigDouble a, BigDouble b) => !a.Equals(b);
        public static bool operator <(BigDouble a, BigDouble b) => a.CompareTo(b) < 0;
        public static bool operator >(BigDouble a, BigDouble b) => a.CompareTo(b) > 0;
        public static bool operator <=(BigDouble a, BigDouble b) => a.CompareTo(b) <= 0;
        public static bool operator >=(BigDouble a, BigDouble b) => a.CompareTo(b) >= 0;

        public bool Equals(BigDouble o) => mantissa == o.mantissa && exponent == o.exponent;
        public override bool Equals(object o) => o is BigDouble b && Equals(b);
        public override int GetHashCode() => HashCode.Combine(mantissa, exponent);
        /// Plain text below 1e15 ("131", "2.5"), else "1.23e20".
        public override string ToString() => exponent < 15 && exponent > -5
            ? ToDouble().ToString(inv) : mantissa.ToString("0.##", inv) + "e" + exponent;
    }
}
