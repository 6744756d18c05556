/*
 * Builds a "Baja Control" frame. Its payload matches AltaControl's: four Direccion bytes and then
 * Properties, copied together with the route's Seguidilla.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class BajaControl : LinkingMessage
    {

        public LinkingMessage Build(Route device, Control p)
        {
            Seguidilla = device.Seguidilla;
            Device = device;            
            Data.Header = Headers.GetHeader("Baja Control").Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader("Baja Control");
            // Direccion needs at least four elements, or the indexing throws.
            Data.Data = new byte[] { p.Direccion[0], p.Direccion[1], p.Direccion[2], p.Direccion[3], p.Properties  };
            return this;
        }
    }
}
