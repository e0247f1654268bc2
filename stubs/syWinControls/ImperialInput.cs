// Stand-in for syWinControls' ImperialInput: formats a length held in 32nds of an inch as feet and inches.
using System;

namespace syWinControls
{
    public static class ImperialInput
    {
        /// <summary>
        /// For example 4736 (148 inches) gives 12' 4" with showFeet, 148" without; 4740 with
        /// showFraction gives 12' 4 1/8".
        /// </summary>
        public static string Inch32ToString(long value32ndsInch, bool showFraction, bool showFeet)
        {
            string sign = value32ndsInch < 0 ? "-" : "";
            long v = Math.Abs(value32ndsInch);
            long inches = v / 32, frac = v % 32;
            if (!showFraction && frac >= 16)
            {
                inches++;
            }
            string text = showFeet ? $"{inches / 12}' {inches % 12}" : inches.ToString();
            if (showFraction && frac > 0)
            {
                long den = 32;
                while (frac % 2 == 0)
                {
                    frac /= 2;
                    den /= 2;
                }
                text += $" {frac}/{den}";
            }
            return sign + text + "\"";
        }
    }
}
