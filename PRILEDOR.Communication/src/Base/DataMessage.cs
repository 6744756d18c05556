/*
 * Holds a frame body: a header byte, a two-byte message ID and an optional payload. ToByteArray
 * flattens them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PRILEDOR.Communication.Base
{
    public class DataMessage  
    {
        /// <summary>
        /// Each new instance takes the shared static counter's current value as its ID and then
        /// advances it, so IDs rise by one per body created. BitConverter gives the two bytes in
        /// machine byte order.
        /// </summary>
        public DataMessage()
        {
            MessageID = BitConverter.GetBytes(CurrentMessageID);
            CurrentMessageID++;
        }
        public static short CurrentMessageID = 0x01;

        byte expectedHeader;
        public byte ExpectedHeader { get { return expectedHeader; } set { expectedHeader = value; } }

        byte header;
        public byte Header { get { return header; } set { header = value; } }


        byte[] messageID;
        public byte[] MessageID { get { return messageID; } set { messageID = value; } }


        byte[] data;
        public byte[] Data { get { return data; } set { data = value; } }

        public byte[] ToByteArray()
        {
            List<byte> dataByte = new List<byte>();
            dataByte.Add(this.Header);
            dataByte.AddRange(this.MessageID);
            // Null Data adds nothing, so a body with no payload is 3 bytes: the header, then the
            // ID.
            if (this.Data != null)
                dataByte.AddRange(this.Data);

            return dataByte.ToArray();
        }

    }
}
