namespace PRILEDOR.Utils
{
    /// <summary>
    /// CRC-16/MODBUS: reflected polynomial 0xA001, initial value 0xFFFF.
    /// </summary>
    public class CRC16
    {
        /// <summary>
        /// Returns the two CRC bytes, low byte first, as they follow the data in a frame.
        /// </summary>
        public static byte[] Get(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    if ((crc & 0x0001) != 0)
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    else
                        crc = (ushort)(crc >> 1);
                }
            }
            return new byte[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
        }
    }
}
