/*
 * Builds a "ResetRutas" frame with no payload, setting only the header and the expected reply
 * header for the route.
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class ResetRutas : LinkingMessage
    {
        public string HeaderName = Tramas.ResetRutas.ToString().Replace("_", " ");

        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            return this;
        }

        
    }
}
