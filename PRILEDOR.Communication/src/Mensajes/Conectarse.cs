/*
 * Builds a "Conectarse" frame with no payload. The header text is the Header enum name with
 * underscores replaced by spaces, and the route's Seguidilla is not copied.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class Conectarse : LinkingMessage
    {
        public Tramas Header = Tramas.Conectarse;
        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(Header.ToString().Replace("_", " ")).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(Header.ToString().Replace("_", " "));
            return this;
        }
    }
}
