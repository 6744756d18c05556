/*
 * Builds an acknowledgement frame for a route: it copies the route's Seguidilla, stores the
 * message ID and sets the ACK header, but sets no expected reply header.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class ACK : LinkingMessage
    {

        public LinkingMessage Build(Route device, byte[] msgID)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.MessageID = msgID;
            Data.Header = Headers.GetHeader("ACK").Header;
            return this;
        }
    }
}
