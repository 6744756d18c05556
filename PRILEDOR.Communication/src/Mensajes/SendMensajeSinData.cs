/*
 * Builds a frame with no payload for any Tramas value. The caller must set Header before calling
 * Build; if it is left unset it holds default(Tramas).
 */
using PRILEDOR.Communication.Base;
using System;

namespace PRILEDOR.Communication.Mensajes
{

    public class SendMensajeSinData : LinkingMessage
    {
        public Tramas Header;
        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(Header.ToString().Replace("_", " ")).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(Header.ToString().Replace("_", " "));
            return this;
        }
    }


}
