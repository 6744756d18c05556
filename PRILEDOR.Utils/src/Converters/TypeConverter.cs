/*
 * Parses currency and percent text into decimals by removing the symbol and all spaces, then
 * calling Convert.ToDecimal with the current culture. "50%" gives 50, not 0.5.
 */
using System;

namespace PRILEDOR.Utils.Converters
{
    public class TypeConverter
    {
        public static decimal ToDecimalFromCurrency(string p)
        {
            return ToDecimal(p.Replace("$", ""));            
        }

        public static decimal ToDecimalFromPercent(string p)
        {
            return ToDecimal(p.Replace("%", ""));
        }

        public static decimal ToDecimal(string p)
        {
            // Only an exactly empty string returns 0. A string of only spaces becomes "" after the
            // replace, and Convert.ToDecimal then throws FormatException.
            if (p == string.Empty)
                return decimal.Zero;
            return Convert.ToDecimal(p.Replace(" ", ""));

        }
    }
}
