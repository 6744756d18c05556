/*
 * Builds the RELE time frames. TimeRELEAssigner writes two times and waits for ACK.
 * TimeRELELecture requests them and waits for a reply carrying the write frame's header, 0x2d.
 */
using PRILEDOR.Communication.Base;

namespace PRILEDOR.Communication.Mensajes
{
    public class TimeRELEAssigner : LinkingMessage
    {
        public string HeaderName = "Configuración de Tiempos RELE";
        
        /// <summary>
        /// Only the first two bytes of each array are sent, time1 then time2, forming the 4-byte
        /// payload the table lists. An array shorter than two bytes throws
        /// IndexOutOfRangeException, and extra bytes are ignored.
        /// </summary>
        public LinkingMessage Build(Route device, byte[] time1, byte[] time2)
        {
            this.Seguidilla = device.Seguidilla;
            this.Device = device;
            this.Data.Header = Headers.GetHeader(HeaderName).Header;
            this.Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);
            this.Data.Data = new byte[] { time1[0], time1[1], time2[0], time2[1] };
 
            return this;
        }

    }

    public class TimeRELELecture : LinkingMessage
    {
        public string HeaderName = "Lectura de Tiempos RELE";

        /// <summary>
        /// Sends no payload. The answer is matched by the expected header, 0x2d.
        /// </summary>
        public LinkingMessage Build(Route device)
        {
            Seguidilla = device.Seguidilla;
            Device = device;
            Data.Header = Headers.GetHeader(HeaderName).Header;
            Data.ExpectedHeader = Headers.GetExpectedHeader(HeaderName);

            return this;
        }
    }
    
}
