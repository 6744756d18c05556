/*
 * Converts IPv4 addresses between dotted text, byte arrays and a 32-bit int packed in
 * BitConverter's byte order.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace PRILEDOR.Utils.Converters
{
    public class IpConverter
    {
        /// <summary>
        /// A null array gives "". An empty array throws ArgumentOutOfRangeException because
        /// Substring gets a length of -1.
        /// </summary>
        public static string ToString(byte[] param)
        {
            string r = "";
            if (param == null)
                return r;
            for (int i = 0; i < param.Length; i++)
            {
                r += param[i].ToString() + ".";
            }
            return r.Substring(0, r.Length - 1);
        }

        public static string ToString(int param)
        {
            string r = "";
            
            foreach (byte by in System.BitConverter.GetBytes(param))
            {
                r += by.ToString() + ".";
            }
            return r.Substring(0, r.Length - 1);
        }

        /// <summary>
        /// Needs at least four parts, each from 0 to 255. Parts after the fourth are ignored, and
        /// fewer than four make BitConverter.ToInt32 throw ArgumentException.
        /// </summary>
        public static int ToInt(string param)
        {
            List<byte> lb = new List<byte>();
            foreach (string s in param.Split('.'))
                lb.Add(Convert.ToByte(s));

            return System.BitConverter.ToInt32(lb.ToArray(), 0);
        }
   
    }
}
