/*
 * Normalizes phone numbers and strips non-ASCII text. Celular removes separators, rejects any
 * remaining non-digit, then strips leading zeros and a fixed set of leading prefixes, and requires
 * at least 8 digits. It then makes an 8-digit result 10 digits long, or removes the two digits
 * after the third when more than 10 remain. Errors are raised as plain Exception with a message.
 */
using System;
using System.Text;

namespace PRILEDOR.Utils.Converters
{
    public class Format
    {
        /// <summary>
        /// Example: "+54 9 11 15-1234-5678" becomes "549111512345678", loses "549" to become
        /// "111512345678", loses "1115" to become "12345678", and as 8 digits is prefixed with "11"
        /// to give "1112345678". Another: "0351 15 123 4567" becomes "351151234567" once the zero
        /// is stripped. No prefix matches, and at 12 digits it keeps "351" and drops the next two
        /// digits, giving "3511234567".
        /// </summary>
        public static string Celular(string celular)
        {            
            celular = celular.Replace("-", "").Replace("(", "").Replace(")", "").Replace("+", "").Replace(" ", "");

            foreach (char c in celular.ToCharArray())
            {
                if (!Char.IsDigit(c))
                    throw new Exception("El número de celular debe tener dígitos numéricos.");
            }

            // Zeros are stripped both before and after the country-style prefixes, so a zero that
            // follows a removed prefix is also dropped.
            while (celular.StartsWith("0"))
            {
                celular = celular.Substring(1);
            }

            if (celular.Length < 8)
            {
                throw new Exception("El número de celular debe tener al menos 8 dígitos. Asegurese de poner el código de área.");
            }

            // Each prefix is removed only when more than 8 digits remain, so a bare 8-digit number
            // that starts with those digits is kept whole.
            if (celular.Length > 8 && celular.StartsWith("549"))
                celular = celular.Substring(3);

            if (celular.Length > 8 && celular.StartsWith("54"))
                celular = celular.Substring(2);        

            while (celular.StartsWith("0"))
            {
                celular = celular.Substring(1);
            }

            if (celular.Length > 8 && celular.StartsWith("1115"))
                celular = celular.Substring(4);

            // trato al caso de que no esté puesto 15
            if(celular.Length > 8 && celular.StartsWith("15"))
                    celular = celular.Substring(2);

            if (celular.Length < 8)
            {
                throw new Exception("El número de celular debe tener al menos 8 dígitos. Asegurese de poner el código de área.");
            }

            if (celular.Length == 8)
                celular = "11" + celular;

            if (celular.Length > 10)
                celular = celular.Substring(0, 3) + celular.Substring(5);

            return celular;
        }

        /// <summary>
        /// Characters with no ASCII form are replaced by '?', so "año" gives "a?o".
        /// </summary>
        public static string UTF8ToAscii(string texto)
        {
            byte[] utf8bytes = System.Text.Encoding.UTF8.GetBytes(texto);
            byte[] asciiBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.ASCII, utf8bytes);
            return System.Text.Encoding.ASCII.GetString(asciiBytes);
        }
          
    }
}
