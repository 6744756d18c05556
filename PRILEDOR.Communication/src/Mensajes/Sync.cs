/*
 * Builds the Sync frame, which has no payload and waits for ACK.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class Sync : LinkingMessage
    {
        public string HeaderName = "Sync";
        
        /// <summary>
        /// Unlike the other builders, it leaves Seguidilla unset, so it reads as 1. With a null
        /// device, destination and route come from the stored fields and the routing table.
        /// </summary>
        public LinkingMessage Build(Route device)
        {
            this.Device = device;
            this.Data.Header = Headers.GetHeader(HeaderName).Header;
            this.Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
                         
            return this;
        }
    }

}
