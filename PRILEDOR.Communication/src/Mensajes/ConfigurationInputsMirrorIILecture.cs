/*
 * Builds a request to read the Mirror II input configuration. It has no payload, only the request
 * header and the expected reply header, with the route attached.
 */
using PRILEDOR.Communication.Base;


namespace PRILEDOR.Communication.Mensajes
{

    public class ConfigurationInputsMirrorIILecture : LinkingMessage
    {

        public string HeaderName = "Lectura Configuración Entradas Mirror II";

        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            return this;
        }
    }
}
