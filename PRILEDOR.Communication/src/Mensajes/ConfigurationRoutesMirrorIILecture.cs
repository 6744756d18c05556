/*
 * Builds a request to read the Mirror II route configuration. It has no payload and sets the
 * header and the expected reply header for the route.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class ConfigurationRoutesMirrorIILecture : LinkingMessage
    {

        public string HeaderName = "Lectura Configuración Rutas Mirror II";

        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            
            return this;
        }
    }




}
