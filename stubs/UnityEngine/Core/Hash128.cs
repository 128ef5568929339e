// Stand-in for UnityEngine.Hash128: a 128-bit value written as 32 hex digits.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Only IEquatable is implemented here. Unity's Hash128 also implements IComparable, so its
    /// values can be sorted.
    /// </summary>
    public struct Hash128 : IEquatable<Hash128>
    {
        readonly ulong _hi, _lo;

        Hash128(ulong hi, ulong lo) { _hi = hi; _lo = lo; }

        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? "").Trim();
            if (s.Length > 32) s = s.Substring(0, 32);
            s = s.PadRight(32, '0');
            ulong hi, lo;
            if (!ulong.TryParse(s.Substring(0, 16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hi)) hi = 0;
            if (!ulong.TryParse(s.Substring(16), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lo)) lo = 0;
            return new Hash128(hi, lo);
        }

        public override string ToString() { return _hi.ToString("x16") + _lo.ToString("x16"); }

        public bool Equals(Hash128 other) { return _hi == other._hi && _lo == other._lo; }
        public override bool Equals(object obj) { return obj is Hash128 && Equals((Hash128)obj); }
        public override int GetHashCode() { return _hi.GetHashCode() ^ _lo.GetHashCode(); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
    }
}
