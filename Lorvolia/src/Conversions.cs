using System;
using System.Globalization;

namespace Lorvolia
{
    /// <summary>
    /// Turns the loosely typed values of imported survey files into numbers and dates. A value may
    /// be a number, a string, or an XML element object whose text is in its Value property.
    /// </summary>
    public static class Conversions
    {
        /// <summary>
        /// The value as an int. Text that is no number gives fallback. A number outside min..max
        /// is moved to the nearer limit with clamp, else gives fallback. For example "14" in 0..12
        /// gives 12 with clamp and the fallback without; by default "" gives 0.
        /// </summary>
        public static int? DefinatleyReturnInt(object value, int? min, int? max, bool clamp = true, int? fallback = 0)
        {
            double? number = DefinitelyReturnDouble(value, min, max, clamp, fallback);
            return number.HasValue ? (int?)Math.Round(number.Value) : null;
        }

        /// <summary>
        /// The value as a double, with the same rules as DefinatleyReturnInt.
        /// </summary>
        public static double? DefinitelyReturnDouble(object value, double? min, double? max, bool clamp, double? fallback)
        {
            string text = Text(value);
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) &&
                !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                return fallback;
            }
            if ((min.HasValue && number < min) || (max.HasValue && number > max))
            {
                return clamp ? Math.Min(Math.Max(number, min ?? number), max ?? number) : fallback;
            }
            return number;
        }

        /// <summary>
        /// The value as a date or time of day, or null when it holds none.
        /// </summary>
        public static DateTime? DefinitelyReturnDateTime(object value)
        {
            string text = Text(value);
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date) ||
                DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return null;
        }

        private static string Text(object value)
        {
            if (value == null || value is string || value is IConvertible)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture)?.Trim();
            }
            return Convert.ToString(value.GetType().GetProperty("Value")?.GetValue(value), CultureInfo.InvariantCulture)?.Trim();
        }
    }
}
