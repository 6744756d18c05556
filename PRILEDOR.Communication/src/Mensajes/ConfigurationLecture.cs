/*
 * Builds a "Lectura de Configuración" request with no payload, setting the header and the expected
 * reply header for the given route.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{

    public class ConfigurationLecture : LinkingMessage
    {
        public LinkingMessage Build(Route device)
        {
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            return this;
        }

        /// <summary>
        /// The field initializer runs before any Build call, so HeaderName is already set when
        /// Build reads it, even though it is declared below Build.
        /// </summary>
        public string HeaderName = "Lectura de Configuración";

    }


}
