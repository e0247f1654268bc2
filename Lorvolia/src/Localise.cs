/*
 * Adjusts text and dates for the shared Dialect setting. Only the exact value "US English" changes
 * anything; any other value, including the empty default, leaves text as is and uses the current
 * culture's short date.
 */
using System;

namespace Lorvolia
{
    public class Localise
    {
        public static string Dialect = "";

        public static string LocaliseString(string input)
        {
            if (Dialect == "US English")
            {
                input = input.Replace("Postcode", "Zip");
                input = input.Replace("Mobile", "Cell");
            }
           
            return input;
        }

        public static string LocaliseDate(DateTime dt)
        {
            if (Dialect == "US English")
            {
                return string.Format("{0:MM/dd/yyyy}", dt);
            }
            return dt.ToShortDateString();
        }
    }
}
