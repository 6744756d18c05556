using System;

namespace PRILEDOR.Utils
{
    public class ArrayUtils
    {
        /// <summary>
        /// Copies length bytes of data from index on.
        /// </summary>
        public static byte[] SubArray(byte[] data, int index, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Copies the bytes of data from index to the end.
        /// </summary>
        public static byte[] SubArray(byte[] data, int index)
        {
            return SubArray(data, index, data.Length - index);
        }
    }
}
