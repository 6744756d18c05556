/*
 * Describes one frame type of the protocol: its Description, header byte, expected length, and the
 * header byte of the reply that should answer it. The static headerList stays null here until a
 * subclass such as Headers fills it.
 */
using System.Collections.Generic;

namespace PRILEDOR.Communication.Base
{
    public abstract class AbstractHeader
    {
        string description;
        public string Description { get { return description; } set { description = value; } }

        internal byte header;
        public byte Header { get { return header; } set { header = value; } }

        internal byte lenght;
        public byte Lenght { get { return lenght; } set { lenght = value; } }

        /// <summary>
        /// Zero when the frame waits for no reply.
        /// </summary>
        byte expectedHeaderResponse;
        public byte ExpectedHeaderResponse { get { return expectedHeaderResponse; } set { expectedHeaderResponse = value; } }

        internal static Dictionary<string, AbstractHeader> headerList;
        public static Dictionary<string, AbstractHeader> HeaderList
        {
            get { return headerList; }
        }





    }

}
