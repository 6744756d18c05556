/*
 * Converts between objects and BinaryFormatter bytes, and between bytes, bit arrays and strings of
 * '0' and '1' characters. Bits are held in bool arrays with index 0 as the least significant bit:
 * ToBoolArray splits a byte that way and ToByte reassembles a run of them. The string parsers
 * ToASCII, ToBytes, ToByteList and ToByteArray turn each '1' into a set bit and any other
 * character into a clear one. They then cut the bits into groups of 8, with the first character of
 * each group as its lowest bit. ToHexa builds on ToByteArray.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace PRILEDOR.Utils.Converters
{
    public class BinaryConverter
    {
        public static byte[] SerializeData(object o)
        {
            //Preparo a serializer
            MemoryStream ms = new MemoryStream();
            BinaryFormatter serializer = new BinaryFormatter();

            //Serialize the object
            serializer.Serialize(ms, o);

            //retrieve our serialized object in a byte
            return ms.ToArray();
        }

        /// <summary>
        /// The array is wrapped in a stream and read from its start. It must hold bytes in the
        /// format written by SerializeData, which is the same BinaryFormatter format
        /// Serialize.ObjectToByteArray produces.
        /// </summary>
        public static object DeserializeData(byte[] theByteArray)
        {
            //read our serialized data stired in the byte array into a mem stream
            MemoryStream ms = new MemoryStream(theByteArray);
            BinaryFormatter serializer = new BinaryFormatter();

            //Make sure the current position in the stream is set to zero prior to attempting to descerialize
            ms.Position = 0;

            //deserialize data stream and repackage back into our object
            return serializer.Deserialize(ms);
        }


        /// <summary>
        /// Extracts `to` bits of p starting at bit `from` and returns them shifted down, so `to` is
        /// a count, not an end index. For p = 180 (bits 0 to 7 are 0,0,1,0,1,1,0,1), from 2 and to
        /// 3 take bits 1,0,1, giving 5.
        /// </summary>
        public static byte ToByte(byte p, byte from, byte to)
        {
            return ToByte(ToBoolArray(p), from, to);
        }

        /// <summary>
        /// Takes the bits from `from` up to bit 7, which equals p shifted right by from: 180 with
        /// from 4 gives 11.
        /// </summary>
        public static byte ToByte(byte p, byte from)
        {
            return ToByte(ToBoolArray(p), from);
        }

        /// <summary>
        /// Bit i of the result gets p[from + i], and positions past the end of p count as 0. With a
        /// count above 8, a set bit at offset 8 or more makes Convert.ToByte(256) throw
        /// OverflowException.
        /// </summary>
        public static byte ToByte(bool[] p, int from, int to)
        {
            byte r = 0;
            for (int i = from; i < to + from; i++)
            {
                if (p.Length > i && p[i])
                    r += Convert.ToByte(Math.Pow(2, i - from));
            }
            return r;
        }

        public static byte ToByte(bool[] p, int from = 0)
        {
            return ToByte(p, from, 8);
        }

        /// <summary>
        /// Trailing bits that do not fill a whole group of 8 are ignored, and decoded characters
        /// that are control characters are dropped. For example, "10000010" sets bits 0 and 6,
        /// giving 65, 'A'.
        /// </summary>
        public static string ToASCII(string p)
        {
            List<bool> b = new List<bool>();
            // Any character other than '1', including a space, counts as a 0 bit, so separators in
            // the input shift the 8-bit grouping.
            foreach (char c in p.ToCharArray())
            {
                if (c == '1')
                    b.Add(true);
                else
                    b.Add(false);
            }

            int cantidadBytes = b.Count / 8;

            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < cantidadBytes; i++)
            {
                if(!Char.IsControl(Convert.ToChar(ToByte(b.ToArray(), i * 8))))
                    sb.Append(Convert.ToChar(ToByte(b.ToArray(), i * 8)));
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Parses the bits the same way as ToASCII but writes each byte as a decimal number
        /// separated by spaces: "1000000001000000" gives "1 2".
        /// </summary>
        public static string ToBytes(string p)
        {
            List<bool> b = new List<bool>();
            foreach (char c in p.ToCharArray())
            {
                if (c == '1')
                    b.Add(true);
                else
                    b.Add(false);
            }

            int cantidadBytes = b.Count / 8;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < cantidadBytes; i++)
            {
                if(sb.Length > 0)
                    sb.Append(" ");

                sb.Append(ToByte(b.ToArray(), i * 8));            
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the same bytes as ToBytes as a list. ToByteArray below does the same as an
        /// array.
        /// </summary>
        public static List<byte> ToByteList(string p)
        {
            List<bool> b = new List<bool>();
            List<byte> lb = new List<byte>();
            foreach (char c in p.ToCharArray())
            {
                if (c == '1')
                    b.Add(true);
                else
                    b.Add(false);
            }

            int cantidadBytes = b.Count / 8;

            for (int i = 0; i < cantidadBytes; i++)
                lb.Add(ToByte(b.ToArray(), i * 8));

            return lb;
        }

        public static byte[] ToByteArray(string p)
        {
            List<bool> b = new List<bool>();
            List<byte> lb = new List<byte>();
            foreach (char c in p.ToCharArray())
            {
                if (c == '1')
                    b.Add(true);
                else
                    b.Add(false);
            }

            int cantidadBytes = b.Count / 8;

            for (int i = 0; i < cantidadBytes; i++)
                lb.Add(ToByte(b.ToArray(), i * 8));
            
            return lb.ToArray();
        }

        /// <summary>
        /// index must be 0 to 7, with 0 as the lowest bit; other values throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static bool ToBool(char p, byte index)
        {
            return ToBoolArray(p)[index];
        }

        public static bool ToBool(byte p, byte index)
        {
            return ToBoolArray(p)[index];
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException for characters above code 255.
        /// </summary>
        public static bool[] ToBoolArray(char p)
        {
            return ToBoolArray(Convert.ToByte(p));
        }

        /// <summary>
        /// Each pass divides by 2, records the remainder as the next bit and keeps the quotient, so
        /// the array starts at the lowest bit. For example, 6 gives false, true, true, false,
        /// false, false, false, false.
        /// </summary>
        public static bool[] ToBoolArray(byte p)
        {  
            List<bool> r = new List<bool>();
            for (int i = 0; i < 8; i++)
            {
                double cociente = p / 2;
                double resto = p % 2;
                if (resto == 1 || (i == 7 && cociente == 1))
                    r.Add(true);
                else
                    r.Add(false);

                p = Convert.ToByte(cociente);
            }
            return r.ToArray();
        }

        /// <summary>
        /// The bits are reversed so the highest is printed first: 'A' (65) gives "01000001". This
        /// is the opposite order from the one the string parsers above read.
        /// </summary>
        public static string ToBoolString(char p)
        {
            StringBuilder sb = new StringBuilder();

            bool[] b = ToBoolArray(p);
            Array.Reverse(b);

            foreach (bool bb in b)
            {
                if(bb)
                    sb.Append("1");
                else
                    sb.Append("0");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Uses this class's ToByteArray, so the input is a bit string: "11110000" gives 15,
        /// printed as "0F". Bytes are joined with single spaces.
        /// </summary>
        public static string ToHexa(string p)
        {
            StringBuilder sb = new StringBuilder();

            foreach (byte b in ToByteArray(p))
            {
                if (sb.Length > 0)
                    sb.Append(" ");

                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }


    }
}
