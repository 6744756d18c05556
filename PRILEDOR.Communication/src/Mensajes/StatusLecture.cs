/*
 * Builds the request for a device's combined input and output states, header 0x33, which expects
 * reply 0x34.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class StatusLecture : LinkingMessage
    {
        public string HeaderName = "Lectura de Estados de Entradas y Salidas";

        /// <summary>
        /// Sends no payload, so the body is just the header and the message ID. Seguidilla and
        /// Device come from the route.
        /// </summary>
        public LinkingMessage Build(Route device)
        {
            this.Seguidilla = device.Seguidilla;
            this.Device = device;
            this.Data.Header = Headers.GetHeader(HeaderName).Header;
            this.Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
                         
            return this;
        }
    }
}
