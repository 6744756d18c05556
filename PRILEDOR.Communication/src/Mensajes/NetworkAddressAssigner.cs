/*
 * Builds the frame that assigns a network address to a device. The new network byte is the only
 * payload, and the frame waits for ACK.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class NetworkAddressAssigner : LinkingMessage
    {
        public string HeaderName = "Asignación de Dirección de Red";

        /// <summary>
        /// Seguidilla and Device come from the route, so destination, network and path follow it;
        /// device must not be null. Reading Data creates the body and takes the next message ID.
        /// Returns this instance.
        /// </summary>
        public LinkingMessage Build(Route device, byte network)
        {
            this.Seguidilla = device.Seguidilla;
            this.Device = device;
            this.Data.Header = Headers.GetHeader(HeaderName).Header;
            this.Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            this.Data.Data = new byte[] { network};
            
            return this;
        }


    }

}
