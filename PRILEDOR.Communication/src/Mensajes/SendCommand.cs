/*
 * Builds the frame that sends a single command byte to a device and waits for ACK.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class SendCommand : LinkingMessage
    {
        public string HeaderName = "Enviar Comandos";

        /// <summary>
        /// Device is set from the route, so addressing and path follow it; device must not be null.
        /// The body gets the next message ID on first read of Data.
        /// </summary>
        public LinkingMessage Build(Route device, byte command)
        {
            this.Seguidilla = device.Seguidilla;
            this.Device = device;
            this.Data.Header = Headers.GetHeader(HeaderName).Header;
            this.Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            this.Data.Data = new byte[] { command };

            return this;
        }


    }

}
