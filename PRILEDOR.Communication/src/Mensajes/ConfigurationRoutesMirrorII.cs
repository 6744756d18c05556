/*
 * Builds a "Configuración Rutas Mirror II" frame with a four-byte payload. The route's Seguidilla
 * is not copied.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class ConfigurationRoutesMirrorII : LinkingMessage
    {

        public string HeaderName = "Configuración Rutas Mirror II";

        public LinkingMessage Build(Route device, byte road1, byte road2, byte road3, byte dest)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);            
            // dest goes first on the wire, ahead of road1 to road3, even though it is the last
            // parameter.
            Data.Data = new byte[] {
                                    dest,
                                    road1,
                                    road2,
                                    road3
            };

            return this;
        }
    }
}
