/*
 * Maps a bool binding to one of two settable ints, TrueValue or FalseValue; both default to 0, and
 * converting back throws.
 */
using System;
using System.Windows;

namespace Belrelio
{
    public class BoolToIntConverter : ValueConverter<int, bool>
    {
        public override int Convert(bool value)
        {
            if (!value)
                return FalseValue;

            return TrueValue;
        }

        public int TrueValue { get; set; }

        public int FalseValue { get; set; }
    }
}
