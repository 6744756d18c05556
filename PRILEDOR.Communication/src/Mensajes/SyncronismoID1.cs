/*
 * Builds a "Syncronismo ID 1" frame for a route, copying its Seguidilla. The four-byte payload is
 * sync followed by sync1, each as two bytes.
 */
using PRILEDOR.Communication.Base;
using System;
using System.Collections.Generic;

namespace PRILEDOR.Communication.Mensajes
{

    public class SyncronismoID1 : LinkingMessage
    {
        public string HeaderName = Tramas.Syncronismo_ID_1.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device, ushort sync, ushort sync1)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);

            List<byte> lst = new List<byte>();
            // BitConverter writes each ushort in the machine's byte order. For example, sync = 258
            // gives 0x02 and then 0x01 on little-endian hardware.
            lst.AddRange(BitConverter.GetBytes(sync));
            lst.AddRange(BitConverter.GetBytes(sync1));
            Data.Data = lst.ToArray();
           
            return this;
        }
    }


}
