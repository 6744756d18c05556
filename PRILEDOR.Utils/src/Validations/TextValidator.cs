using System;
using System.Text.RegularExpressions;

namespace PRILEDOR.Utils.Validations
{
    /// <summary>
    /// Valida los valores de los comandos: uno o más bytes separados por espacios, cada uno
    /// escrito en la base que indica el tipo. Un valor vacío no es válido.
    /// </summary>
    public class TextValidator
    {
        /// <summary>
        /// Each byte is a decimal number from 0 to 255.
        /// </summary>
        public static bool DecimalValidator(string text)
        {
            if (!Regex.IsMatch(text, @"^[0-9]{1,3}( [0-9]{1,3})*\z"))
                return false;
            foreach (string value in text.Split(' '))
            {
                if (Convert.ToInt32(value) > 255)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each byte is 1 to 8 binary digits.
        /// </summary>
        public static bool BinaryValidator(string text)
        {
            return Regex.IsMatch(text, @"^[01]{1,8}( [01]{1,8})*\z");
        }

        /// <summary>
        /// Each byte is 1 or 2 hexadecimal digits, in either case.
        /// </summary>
        public static bool HexadecimalValidator(string text)
        {
            return Regex.IsMatch(text, @"^[0-9A-Fa-f]{1,2}( [0-9A-Fa-f]{1,2})*\z");
        }
    }
}
