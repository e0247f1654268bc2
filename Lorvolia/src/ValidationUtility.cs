/*
 * Checks reference strings against fixed patterns and returns a warning message on mismatch,
 * otherwise an empty string.
 */
using System.Text.RegularExpressions;

namespace Lorvolia
{
    internal class ValidationUtility
    {
        //
        // AA99999999
        // AA9999
        // 9999
        // 99999999
        // 

        public static string NodeReference(string reference)
        {
            // Accepts two letters followed by eight or four digits, or eight or four digits alone;
            // a null reference makes Regex.Match throw.
            if (!Regex.Match(reference, @"^([a-zA-Z]{2}\d{8})$|^([a-zA-Z]{2}\d{4})$|^(\d{8})$|^(\d{4})$").Success)
            {
                return "This may not conform to the STC25 referencing system - expected AA99999999 AA9999 9999 99999999";
            }
            return "";
        }

        public static string PipeLineLengthRef(string reference)
        {
            // Needs one trailing X, Y or Z; a space is allowed only after the two letters.
            if (!Regex.Match(reference, @"^([a-zA-Z]{2}\d{8}[XYZ]{1})$|^([a-zA-Z]{2}\s\d{8}[XYZ]{1})$|^(\d{8}[XYZ]{1})$|^(\d{4}[XYZ]{1})$").Success)
            {
                return "This reference format could be incorrect if this is a Water Authority job";
            }
            return "";
        }
    }
}
