/*
 * Builds an "Alta Control" frame for a route. The payload is five bytes: the first four bytes of
 * the control's Direccion, then its Properties byte.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class AltaControl : LinkingMessage
    {

        public LinkingMessage Build(Route device, Control p)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.Header = Headers.GetHeader("Alta Control").Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader("Alta Control");
            // Direccion must hold at least four bytes, or the indexing throws before the frame is
            // built.
            Data.Data = new byte[] { p.Direccion[0], p.Direccion[1], p.Direccion[2], p.Direccion[3], p.Properties };
            return this;
        }
    }


}
