/*
 * Turns arrays into strings and back: string arrays are joined with commas, byte arrays are
 * printed as space-separated decimal numbers, and GetString and ToByteArray map each byte to the
 * character with the same code and back.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PRILEDOR.Utils.Converters
{
    public class ArrayConverters
    {
        /// <summary>
        /// Each element gets a trailing comma and the last comma is cut off. So {"a","b"} gives
        /// "a,b" and an empty array gives "".
        /// </summary>
        public static string ToString(string[] p)
        {
            string r = string.Empty;
            foreach (string s in p)
                r += s + ",";
            if (r != string.Empty)
                r = r.Substring(0, r.Length -1);
            return r;
        }

        /// <summary>
        /// Unlike the string overload, the trailing separator is kept: {1, 20} gives "1 20 ". A
        /// null array gives "".
        /// </summary>
        public static string ToString(byte[] param)
        {
            string r = "";
            if (param == null)
                return r;
            for (int i = 0; i < param.Length; i++)
            {
                r += param[i].ToString() + " ";
            }
            return r;
        }

        /// <summary>
        /// Prints only the first length bytes. A length larger than the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string ToString(byte[] param, int length)
        {
            string r = "";
            if (param == null)
                return r;
            for (int i = 0; i < length; i++)
            {
                r += param[i].ToString() + " ";
            }
            return r;
        }

        public static string GetString(byte[] bytes)
        {
            StringBuilder s = new StringBuilder();
            foreach (byte b in bytes)
                s.Append(Convert.ToChar(b));
            return s.ToString();
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException for any character above code 255.
        /// </summary>
        public static byte[] ToByteArray(string p)
        {
            List<byte> lbyte = new List<byte>();

            foreach (char c in p.ToCharArray())
                lbyte.Add(Convert.ToByte(c));

            return lbyte.ToArray();
        }
    }
}
