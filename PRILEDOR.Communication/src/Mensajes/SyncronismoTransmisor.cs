/*
 * Builds a "Syncronismo Transmisor" frame whose payload is the two bytes of sync from
 * BitConverter. It copies the route's Seguidilla.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{
    public class SyncronismoTransmisor : LinkingMessage
    {
        public string HeaderName = Tramas.Syncronismo_Transmisor.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device, ushort sync)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);

            // For example, sync = 1000 gives 0xE8 and then 0x03 on little-endian hardware.
            Data.Data = BitConverter.GetBytes(sync);

            return this;
        }
    }
}
