// Stand-in for the Math.Gmp.Native package (not served by the registry here): the integer (mpz_t)
// and float (mpf_t) values made from text, and the gmp_lib compare, set and clear calls that
// GarbeRa makes, computed exactly with BigInteger instead of the native GMP library.
using System;
using System.Globalization;
using System.Numerics;

namespace Math.Gmp.Native
{
    /// <summary>An arbitrary-precision integer, made from its decimal text.</summary>
    public class mpz_t
    {
        internal BigInteger Value;

        public mpz_t()
        {
        }

        public static implicit operator mpz_t(string value)
        {
            return new mpz_t { Value = BigInteger.Parse(value.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture) };
        }

        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An arbitrary-precision float, made from its decimal text ("2.5", "-1e3"): kept exactly as
    /// Mantissa × 10^Exponent.
    /// </summary>
    public class mpf_t
    {
        internal BigInteger Mantissa;
        internal int Exponent;

        public mpf_t()
        {
        }

        public static implicit operator mpf_t(string value)
        {
            string text = value.Trim();
            int exponent = 0;
            int e = text.IndexOfAny(new[] { 'e', 'E' });
            if (e >= 0)
            {
                exponent = int.Parse(text.Substring(e + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
                text = text.Substring(0, e);
            }
            int dot = text.IndexOf('.');
            if (dot >= 0)
            {
                exponent -= text.Length - dot - 1;
                text = text.Remove(dot, 1);
            }
            if (text.Length == 0 || text == "-" || text == "+")
            {
                throw new FormatException("Not a number: " + value);
            }
            return new mpf_t
            {
                Mantissa = BigInteger.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture),
                Exponent = exponent,
            };
        }

        internal static int Compare(mpf_t a, mpf_t b)
        {
            int exponent = System.Math.Min(a.Exponent, b.Exponent);
            BigInteger left = a.Mantissa * BigInteger.Pow(10, a.Exponent - exponent);
            BigInteger right = b.Mantissa * BigInteger.Pow(10, b.Exponent - exponent);
            return left.CompareTo(right);
        }
    }

    /// <summary>The GMP functions GarbeRa uses.</summary>
    public static class gmp_lib
    {
        /// <summary>Positive when op1 &gt; op2, zero when equal, negative when op1 &lt; op2.</summary>
        public static int mpz_cmp(mpz_t op1, mpz_t op2) => op1.Value.CompareTo(op2.Value);

        public static void mpz_set(mpz_t rop, mpz_t op) => rop.Value = op.Value;

        /// <summary>Frees the value (managed here: the value is reset).</summary>
        public static void mpz_clear(mpz_t x) => x.Value = BigInteger.Zero;

        public static int mpf_cmp(mpf_t op1, mpf_t op2) => mpf_t.Compare(op1, op2);

        public static void mpf_set(mpf_t rop, mpf_t op)
        {
            rop.Mantissa = op.Mantissa;
            rop.Exponent = op.Exponent;
        }

        public static void mpf_clear(mpf_t x)
        {
            x.Mantissa = BigInteger.Zero;
            x.Exponent = 0;
        }
    }
}
