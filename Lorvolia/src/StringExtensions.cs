/*
 * Adds a Truncate extension that shortens a string to its first maxLength characters; null, empty
 * and shorter strings come back unchanged.
 */
namespace Lorvolia
{
    public static class StringExtensions
    {
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;

            if (value.Length > maxLength)
            {
                return value.Substring(0, maxLength);
            }
            else
            {
                return value;
            }
        }
    }
}
