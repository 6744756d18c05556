/*
 * Splits a received body into header, message ID and payload, the reverse of the layout
 * DataMessage.ToByteArray writes.
 */
using PRILEDOR.Utils;
using System;

namespace PRILEDOR.Communication.Base
{
    public class DataResponse 
    {
        byte header;
        public byte Header { get { return header; } set { header = value; } }


        byte[] messageID;
        public byte[] MessageID { get { return messageID; } set { messageID = value; } }


        byte[] data;
        public byte[] Data { get { return data; } set { data = value; } }

        public short MessageIDToShort
        {
            // Reads the two ID bytes with BitConverter in machine order, the same order
            // DataMessage used, so bytes written from the counter read back as the same short.
            get { return BitConverter.ToInt16(new byte[] { this.MessageID[0], this.MessageID[1] }, 0); }
        }

        public static DataResponse Parse(byte[] data)
        {
            DataResponse dataResponse = new DataResponse();
            dataResponse.Header = data[0];
            dataResponse.MessageID = ArrayUtils.SubArray(data, 1, 2);
            // A body of exactly 3 bytes leaves Data null. An empty array throws at data[0].
            if(data.Length>3)
                dataResponse.Data = ArrayUtils.SubArray(data, 3);

            return dataResponse;
        }



    }
}
