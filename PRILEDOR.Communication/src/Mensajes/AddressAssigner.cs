/*
 * Builds the frame that assigns a device address. The destination address is fixed at 255, the new
 * address is the only data byte, and no route is attached.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{

    public class AddressAssigner : LinkingMessage
    {
        public string HeaderName = "Asignación de Dirección de Equipo";

        public LinkingMessage Build(byte destination)
        {
            DestinationAddress = 255;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            Data.Data = new[] { destination };
            return this;
        }
    }
}
